/*
 * Holds one character-list entry's toggle, image, price label and character ID behind plain
 * properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharactorListItem : MonoBehaviour 
{
    [SerializeField]
    private Toggle m_Check;
    [SerializeField]
    private Image m_Charactor;
    [SerializeField]
    private Text m_Price;
    /// <summary>
    /// Not serialized. CharactorUI sets it when building the list and hands it to ChangeCharacter
    /// on click.
    /// </summary>
    private string m_CharacterID;

    public Toggle check
    {
        get
        {
            return m_Check;
        }
        set
        {
            m_Check = value;
        }
    }

    public Image charactor
    {
        get
        {
            return m_Charactor;
        }
        set
        {
            m_Charactor = value;
        }
    }

    public Text price
    {
        get
        {
            return m_Price;
        }
        set
        {
            m_Price = value;
        }
    }

    public string characterID
    {
        get
        {
            return m_CharacterID;
        }
        set
        {
            m_CharacterID = value;
        }
    }
}
