/*
 * Base class for UI panels. It holds the panel GameObject, a sort layer value and virtual
 * lifecycle hooks for subclasses; Close invokes onDestroy and then destroys m_go.
 */
using System;
using UnityEngine;

namespace PririTo
{
    public class UIObject
    {
        public GameObject m_go;
        public bool isSystemUI = false;

        public Action onDestroy;
        public int forceDepth = -1;
        /// <summary>
        /// Stays at -1 until SetCurrentSortLayer assigns a value.
        /// </summary>
        private int currentSortLayer = -1;

        public virtual int GetCurrentSortLayer()
        {
            return this.currentSortLayer;
        }

        public void SetCurrentSortLayer(int l)
        {
            this.currentSortLayer = l;
        }

        public virtual void Init()
        {

        }

        public virtual void Hide()
        {
        }

        public virtual void Show()
        {
        }

        public virtual void Close()
        {
            if (this.onDestroy != null)
            {
                this.onDestroy();
            }
            UnityEngine.Object.Destroy(m_go);
        }
    }
}
