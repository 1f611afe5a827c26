/*
 * Wraps a single skill description row: from a GameObject or its MonoSkin it finds the SkillDes
 * text by name and keeps itself on the skin's bindData. GetByComponent reuses that bound wrapper,
 * and TipSkillInfoList3 relies on it to turn cloned rows into wrappers.
 */
using UnityEngine;
using Hot_Project;
using HotMsg;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project {
public class TipSkillInfo
{
    public TextMeshProUGUI SkillDes;
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;

    public TipSkillInfo()
    {
    }
    public TipSkillInfo(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
            SetMonoSkin(monoSkin);
    }

    public TipSkillInfo(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Binding here is what lets GetByComponent find this wrapper again for the same skin.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        gameObject = monoSkin.gameObject;
        transform = monoSkin.transform;
        this.SkillDes = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("SkillDes");
        AfterSetMonoSkin();
    }

    public void AfterSetMonoSkin()
    {
    }
	
	public static implicit operator bool(TipSkillInfo value)
    {
        return value != null && value.monoSkin;
    }
	
	public static TipSkillInfo GetByComponent(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null && monoSkin.bindData is TipSkillInfo)
            return monoSkin.bindData as TipSkillInfo;
        return new TipSkillInfo(monoSkin);
    }
}
}
