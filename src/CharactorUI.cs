/*
 * Builds the character picker. On Start it wires the back button by object name and fills the
 * scroll content with ten list items laid out in two columns. Each item carries a price and a
 * character ID, and clicking one passes that ID to GameController.ChangeCharacter. The content
 * height is then set from the row count so the list scrolls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class CharactorUI : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CharactorListContent;
    [SerializeField]
    private GameObject m_CharactorListItem;

    // Use this for initialization
    void Start()
    {
        bindBtnEvents();
        CreateCharactorList();
    }

    /// <summary>
    /// Maps scene object names to control types. Only Button and Scrollbar entries get handlers,
    /// and here only backBtn is listed.
    /// </summary>
    private void bindBtnEvents()
    {
        Hashtable objTable = new Hashtable();

        objTable.Add("backBtn", "Button");


        foreach (DictionaryEntry objDE in objTable)
        {
            string objName = objDE.Key as string;
            string objType = objDE.Value as string;
            // GameObject.Find only returns active objects, so backBtn must be active in the scene
            // when Start runs.
            GameObject btnObj = GameObject.Find(objName);
            if (objType == "Button")
            {
                Button btn = btnObj.GetComponent<Button>();
                // btnObj is declared inside the loop body, so each handler keeps its own object
                // rather than the last one found.
                btn.onClick.AddListener(() =>
                {
                    OnClick(btnObj);
                });
            }
            else if (objType == "Scrollbar")
            {
                Scrollbar bar = btnObj.GetComponent<Scrollbar>();
                bar.onValueChanged.AddListener((value) =>
                    {
                        OnValueChanged(btnObj, value);
                    });
            }
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Names without a case are only logged.
    /// </summary>
    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "backBtn":
                UnitySingleton<UIDirector>.Instance.Back();
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }

    private void OnValueChanged(GameObject sender, float value)
    {
        switch (sender.name)
        {
            case "scoreListbar":

                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }

    /// <summary>
    /// Lays items out row by row. Even indices go at the x of content child 0 and odd indices at
    /// the x of child 1. After each odd index, the next row starts one item height plus 30 lower.
    /// </summary>
    private void CreateCharactorList()
    {
        int itemCount = 10;
        itemCount = (itemCount > 10) ? 10 : itemCount;

        RectTransform listContentRectTransform = m_CharactorListContent.GetComponent<RectTransform>();
        RectTransform leftStarter = listContentRectTransform.GetChild(0) as RectTransform;
        RectTransform rightStarter = listContentRectTransform.GetChild(1) as RectTransform;
        float leftX = leftStarter.anchoredPosition.x;
        float rightX = rightStarter.anchoredPosition.x;

        Rect rect = m_CharactorListItem.GetComponent<RectTransform>().rect;
        float deltaY = 0;
        float currentX = leftX;
        float vertialInterval = 30f;
        for (int i = 0; i < itemCount; ++i)
        {
            // The template may be inactive, so each copy is switched on explicitly.
            CharactorListItem item = (Instantiate(m_CharactorListItem, Vector3.zero, Quaternion.identity) as GameObject).GetComponent<CharactorListItem>();
            item.gameObject.SetActive(true);
            // Prices rise by 10 per item, from 10 for the first to 100 for the tenth.
            item.price.text = ((i + 1) * 10).ToString();
            item.check.isOn = false;
            // The "D2" format pads the index to two digits, giving IDs CubeCharacter00 through
            // CubeCharacter09.
            item.characterID = "CubeCharacter" + i.ToString("D2");
            item.transform.SetParent(m_CharactorListContent.transform);
            RectTransform rectTran = item.GetComponent<RectTransform>();
            // The position is set after parenting, so it is relative to the content. With an item
            // height of 100, items 0 and 1 sit at y 0 and items 2 and 3 at y −130.
            rectTran.localPosition = new Vector3(currentX, deltaY, 0);
            rectTran.localScale = new Vector3(1, 1, 1);
            if (i % 2 == 1)
            {
                deltaY -= (rect.height + vertialInterval);
                currentX = leftX;
            }
            else
            {
                currentX = rightX;
            }

            // item is declared inside the loop body, so each button's handler refers to its own
            // list item.
            Button btn = item.GetComponent<Button>();
            btn.onClick.AddListener(() =>
                {
                    OnListItemClick(item);
                });
        }

        // The content height is the rows (rounded up for an odd count) with the gaps between them.
        // Ten items of height 100 give 5 rows and 4 gaps, so 620.
        float totalHeight = (rect.height + vertialInterval) * Mathf.Ceil(itemCount / 2.0f) - vertialInterval;

        Vector2 size = m_CharactorListContent.GetComponent<RectTransform>().sizeDelta;
        size.y = totalHeight;
        m_CharactorListContent.GetComponent<RectTransform>().sizeDelta = size;


    }

    private void OnListItemClick(CharactorListItem item)
    {
        Debug.Log(item.price.text);
        GameController.Instance.ChangeCharacter(item.characterID);
    }
}
