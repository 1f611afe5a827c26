/*
 * Fills one assist-skill entry: the skin's "icon" image and "desc" text, taken from a skill config
 * id. A constructor or SetMonoSkin wires the fields and stores the instance in the skin's
 * bindData, so GetByComponent can later return that same instance. SetItemData then writes the
 * localized text and the icon, and forces a layout pass.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project
{
	public class InfiniteTowerAssistSkillItemScript
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public Image icon;
		public TextMeshProUGUI desc;
		
		public InfiniteTowerAssistSkillItemScript()
		{}
		
		public InfiniteTowerAssistSkillItemScript(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				SetMonoSkin(skin);
			}
		}
		
		public InfiniteTowerAssistSkillItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData=this;
			this.monoSkin=monoSkin;
			this.gameObject=monoSkin.gameObject;
			transform=monoSkin.transform;
			icon=monoSkin.GetComponentInMonoSkin<Image>("icon");
			desc=monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("desc");
			
			AfterSetMonoSkin();
		}
		
		//用于额外添加初始化
		public void AfterSetMonoSkin()
		{
		}
		
		/// <summary>
		/// itemIndex is not read. An unknown skillId leaves the text and icon as they were.
		/// </summary>
		public void SetItemData(int itemIndex, int skillId )
		{
			ConfSkill skillConfig = ConfSkill.Get(skillId);
			if(skillConfig != null)
			{
				desc.text = LanguageManager.Instance.GetLanguageText( skillConfig.des);
				icon.sprite = GetImpactBuffIcon(skillId);
				
				// The description's size is recomputed first, so the immediate rebuild of the
				// item's RectTransform uses the new text height.
				desc.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
				LayoutRebuilder.ForceRebuildLayoutImmediate(this.gameObject.GetComponent<RectTransform>());
			}
		}
		
		/// <summary>
		/// Falls back to the shared "Buff_common" skill icon when the configured icon fails to
		/// load. It returns null only when the config is missing.
		/// </summary>
		private Sprite GetImpactBuffIcon(int skillId)
		{
			Sprite impactBuffIcon = null;
			ConfSkill skillConfig = ConfSkill.Get(skillId);
			if(skillConfig == null)
			{
				return null;
			}
			impactBuffIcon = ReplaceAssetManager.LoadSprite( IconType.SkillIcon,skillConfig.icon);
			if(impactBuffIcon != null)
			{
				return impactBuffIcon;
			}
			return ReplaceAssetManager.LoadSprite( IconType.SkillIcon, "Buff_common");
		}
		
		/// <summary>
		/// monoSkin is tested through Unity's object truthiness, so a destroyed skin makes the
		/// wrapper false even though the reference is not null.
		/// </summary>
		public static implicit operator bool(InfiniteTowerAssistSkillItemScript value)
		{
			return value!=null && value.monoSkin;
		}
		
		public static InfiniteTowerAssistSkillItemScript GetByComponent(GameObject go)
		{
			var skin=go.GetComponent<MonoSkin>();
			if(skin!=null)
			{
				if(skin.bindData is InfiniteTowerAssistSkillItemScript)
				{
					return skin.bindData as InfiniteTowerAssistSkillItemScript;
				}
			}
			return new InfiniteTowerAssistSkillItemScript(skin);
		}
	}
    
}
