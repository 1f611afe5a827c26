/*
 * A window subclass whose four lifecycle overrides only call their base implementations, adding no
 * behavior of their own.
 */
using UnityEngine;

namespace Hot_Project
{
    public class Window_GiftBase : UIWindow
    {
        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
