/*
 * Wraps a buff tip prefab: from a GameObject or its MonoSkin it looks up an image and two text
 * fields by name, so callers can fill in a buff's icon, description and number. GetByComponent
 * hands back the wrapper already bound to a skin instead of building a second one.
 */
using UnityEngine;
using Hot_Project;
using HotMsg;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project {
public class TipBuffInfo
{
    public Image BuffImage;
    public TextMeshProUGUI BuffDesText;
    public TextMeshProUGUI BuffNumText;
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;

    public TipBuffInfo()
    {
    }
    public TipBuffInfo(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
            SetMonoSkin(monoSkin);
    }

    public TipBuffInfo(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Storing this wrapper on the skin first lets GetByComponent return this same instance for
        // the skin later.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        gameObject = monoSkin.gameObject;
        transform = monoSkin.transform;
        this.BuffImage = monoSkin.GetComponentInMonoSkin<Image>("BuffImage");
        this.BuffDesText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("BuffDesText");
        this.BuffNumText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("BuffNumText");
        AfterSetMonoSkin();
    }

    public void AfterSetMonoSkin()
    {
    }
	
	/// <summary>
	/// Uses Unity's object truth test on monoSkin, so a wrapper whose skin has been destroyed reads
	/// as false even though the reference is still set.
	/// </summary>
	public static implicit operator bool(TipBuffInfo value)
    {
        return value != null && value.monoSkin;
    }
	
	public static TipBuffInfo GetByComponent(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null && monoSkin.bindData is TipBuffInfo)
            return monoSkin.bindData as TipBuffInfo;
        return new TipBuffInfo(monoSkin);
    }
}
}
