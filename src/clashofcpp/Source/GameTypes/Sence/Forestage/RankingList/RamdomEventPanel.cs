/*
 * Holds one MapLogStruct for a random event entry and shows its panel with two buttons. The
 * buttons' click handlers are attached in OnEnable and cleared in both OnDisable and OnDestroy.
 */
namespace Battle
{
    using Common.Base;
    using Common.Tools;
    using NetProto;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class RamdomEventPanel : MonoBehaviour
    {
        public Text ResultName;
        public AtlasImage mBgImg;
        public Text mInfo;
        public GameObject mBtn1;
        public GameObject mBtn2;
        public Text mBtnText1;
        public Text mBtnText2;
        /// <summary>
        /// Public field, so the stored entry can also be read or replaced from outside the panel.
        /// </summary>
        public MapLogStruct mData;

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnEnable()
        {
            EventTriggerManager.SetClickHandler(this.mBtn1, new VoidPointerDataDelegate(this.OnBtn1Click));
            EventTriggerManager.SetClickHandler(this.mBtn2, new VoidPointerDataDelegate(this.OnBtn2Click));
        }

        private void OnDestroy()
        {
            EventTriggerManager.SetClickHandler(this.mBtn1, null);
            EventTriggerManager.SetClickHandler(this.mBtn2, null);
        }

        private void OnDisable()
        {
            EventTriggerManager.SetClickHandler(this.mBtn1, null);
            EventTriggerManager.SetClickHandler(this.mBtn2, null);
        }

        public void Init(MapLogStruct data)
        {
            TableInfo eventTable = TableDataManager.GetInstance().eventTable;
            this.mData = data;
            // Activation shows the panel and, if its parents are active, runs OnEnable, which
            // wires both buttons.
            base.gameObject.SetActive(true);
        }

        private void OnBtn1Click(GameObject obj, PointerEventData eventData)
        {
        }

        private void OnMimaeEventCollect(object Sender, EventArgs Pack)
        {
        }

        private void OnBtn2Click(GameObject obj, PointerEventData eventData)
        {
        }
    }
}
