/*
 * Wraps a game object's MonoSkin, binds itself to it and wraps the three children named taskItem1
 * to taskItem3 as AllianceGveTaskItem objects. SetMonoSkin looks up the children before
 * AfterSetMonoSkin wraps them. GetByComponent reuses a wrapper already bound to the skin.
 */
namespace Hot_Project{
	using UnityEngine ;
	using System.Collections.Generic ;
	using DG.Tweening ;
	using TMPro ;
	using UnityEngine.UI;
	using UnityEngine.Events ;

	public class AllianceGveTaskPosItem
	 {
		public GameObject taskItem1 ;
		public GameObject taskItem2 ;
		public GameObject taskItem3 ;
		public  AllianceGveTaskItem AllianceGveTaskItem1 ;
		public  AllianceGveTaskItem AllianceGveTaskItem2 ;
		public  AllianceGveTaskItem AllianceGveTaskItem3 ;
		/// <summary>
		/// Holds the three slot wrappers in order 1, 2, 3.
		/// </summary>
		public List<AllianceGveTaskItem> TaskItems = new  List<AllianceGveTaskItem>() ;

		public MonoSkin monoSkin ;
		public GameObject gameObject ;
		public Transform transform ;

		public AllianceGveTaskPosItem()
		 {
		}
		public AllianceGveTaskPosItem(GameObject go)
		{
			var com = go.GetComponent< MonoSkin >();
			if(com!=null) {
				SetMonoSkin(com);
			}
		}
		public AllianceGveTaskPosItem(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			// Storing this in bindData lets later GetByComponent calls return this same wrapper
			// instead of building another.
			monoSkin.bindData = this ;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;

			taskItem1 = monoSkin.GetGameObject("taskItem1");
			taskItem2 = monoSkin.GetGameObject("taskItem2");
			taskItem3 = monoSkin.GetGameObject("taskItem3");

			AfterSetMonoSkin();
		}
		public void AfterSetMonoSkin()
		{
			AllianceGveTaskItem1 = AllianceGveTaskItem.GetByComponent(taskItem1.gameObject);
			AllianceGveTaskItem2 = AllianceGveTaskItem.GetByComponent(taskItem2.gameObject);
			AllianceGveTaskItem3 = AllianceGveTaskItem.GetByComponent(taskItem3.gameObject);
			// Clearing first keeps the list at three entries when a skin is set again.
			TaskItems.Clear();
			TaskItems.Add(AllianceGveTaskItem1);
			TaskItems.Add(AllianceGveTaskItem2);
			TaskItems.Add(AllianceGveTaskItem3);

		}

		public static implicit operator bool(AllianceGveTaskPosItem value)
        {
			// Unity's bool conversion on monoSkin makes this false when the skin is unassigned or
			// destroyed.
			return value != null && value.monoSkin;
		}
		public static  AllianceGveTaskPosItem GetByComponent(GameObject go)
		{
			var com = go.GetComponent< MonoSkin >();
			if(com!=null) {
				var data = com.bindData as AllianceGveTaskPosItem;
				if(data == null) {
					data = new AllianceGveTaskPosItem(com);
				}
				return data;
			}
			// No MonoSkin gives an empty wrapper that converts to false.
			return new AllianceGveTaskPosItem();
		}
	}
}
