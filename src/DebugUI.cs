/*
 * Looks up each named control in the scene when the panel starts, attaches a click or
 * value-changed listener based on its kind string, and sends every event to a handler that
 * switches on the sender's name; ShowUI and HideUI turn the panel's own GameObject on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DebugUI : MonoBehaviour
{
    void Start()
    {
        RegisterBtnEvents();
    }

    /// <summary>
    /// 注册按钮事件
    /// </summary>
    void RegisterBtnEvents()
    {
        // Maps each control's name to its kind. A new control needs an entry here plus a case,
        // keyed by the same name, in OnClick or OnValueChanged.
        var btnPairs = new Hashtable();

        // 组[按钮名, 按钮类型(使用XX方法来抓取组件而非直接Find返回)]
        btnPairs.Add("BtnResetGuide", "Button");

        // 遍历组
        foreach(DictionaryEntry pair in btnPairs)
        {
            var btnName = pair.Key as string;
            var btnType = pair.Value as string;
            var btnObj = GameObject.Find(btnName);

            // Only "Button" and "Toggle" get listeners; any other kind string is passed over.
            if(btnType == "Button")
            {
                // Button
                Button btn = btnObj.GetComponent<Button>();
                // btnObj is declared inside the loop body, so each lambda captures its own control
                // and reports it as the sender.
                btn.onClick.AddListener(() => 
                {
                    OnClick(btnObj);
                });
            }
            else if(btnType == "Toggle")
            {
                // Toggle
                Toggle toggle = btnObj.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener( (bool isOn) =>
                {
                    OnValueChanged(btnObj, isOn);
                } );
            }
        }
    }

    /// <summary>
    /// [接口]按钮按钮点击时的回调(逻辑)
    /// </summary>
    /// <param name="sender"></param>
    void OnClick(GameObject sender)
    {
        // Cases match the GameObject's name, which must equal the key registered above.
        switch(sender.name)
        {
            // 每个函数写一行，因为switch-case有const要求
            case "BtnResetGuide":
                GameDataManager.Instance.guided = false;
                break;
        }
    }

    /// <summary>
    /// [接口]当数值变化时的回调(逻辑)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="isOn"></param>
    void OnValueChanged(GameObject sender, bool isOn)
    {
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    public void ShowUI()
    {
        // Start runs once per component, so showing the panel again does not add duplicate
        // listeners.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI()
    {
        // Deactivating hides the panel and its children; the listeners stay attached.
        gameObject.SetActive(false);
    }
}
