/*
 * Holds the shared state of one tutorial step: a force flag set at construction, a finished flag
 * and a one-shot completion callback. Subclasses override OnStart and OnUpdateCheck, and OnFinish
 * marks the step done and fires the callback.
 */
using System;
using PririTo;
using DG.Tweening;
using UnityEngine;

namespace PririTo
{

    /// <summary>
    /// 基础引导
    /// </summary>
    public class BaseTutorial
    {
        private Action onFinishCb;

        private bool isFinished;

        private bool force;

        public BaseTutorial(bool _force)
        {
            SetForce(_force);
        }


        public void SetCb(Action cb)
        {
            onFinishCb = cb;
        }

        public virtual void OnStart()
        {


        }
        public virtual void OnUpdateCheck()
        {


        }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsFinish()
        {
            return isFinished;
        }

        public void SetFinish(bool flag)
        {
            isFinished = flag;
        }
        public virtual void OnFinish()
        {
            isFinished = true;
            //回调
            if (onFinishCb != null)
            {
                onFinishCb();
                // Clearing the callback after it runs means a second OnFinish call sets the flag
                // again but does not fire the callback twice.
                onFinishCb = null;
            }
        }

        /// <summary>
        /// 是否强制引导
        /// </summary>
        /// <returns></returns>
        public bool IsForce()
        {
            return force;
        }

        public void SetForce(bool flag)
        {
            force = flag;
        }

    }
}
