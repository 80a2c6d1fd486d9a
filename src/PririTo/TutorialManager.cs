/*
 * Keeps an ordered list of tutorials whose positions match the saved tutorialRecord slots, so the
 * list order fixes which saved state belongs to which tutorial. Init fills the list through the
 * overridable InitTutorials, syncs finish flags from the save, and hooks OnUpdate into the
 * per-frame callbacks. StartTutorial picks a tutorial by index, and the finish callback set in
 * AddTutorial stores the result and clears the current tutorial.
 */
using System.Collections.Generic;

namespace PririTo
{
    /// <summary>
    /// 新手引导管理器，单件
    /// </summary>
    public class TutorialManager : IMgr
    {
        private ISaveManager saveMgr;

        private BaseTutorial currentTutorial;

        private PlayerRecordInfo playerRecordInfo;

        private List<BaseTutorial> tutorials = new List<BaseTutorial>();

        public TutorialManager(ISaveManager _saveMgr)
        {
            saveMgr = _saveMgr;
        }

        public void Init()
        {
            InitTutorials();
            RefreshTutorialFinishes();

            SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
        }

        public void RefreshTutorialFinishes()
        {
            playerRecordInfo = saveMgr.Load<PlayerRecordInfo>();
            // Pads the record with UnFinish for tutorials added since the last save; for example,
            // 3 saved slots and 5 tutorials adds 2 slots and saves.
            if (playerRecordInfo.tutorialRecord.Count < tutorials.Count)
            {
                for (int i = playerRecordInfo.tutorialRecord.Count; i < tutorials.Count; i++)
                {
                    playerRecordInfo.tutorialRecord.Add((int)eTutorialState.UnFinish);
                }
                saveMgr.Save<PlayerRecordInfo>(playerRecordInfo);
            }

            for (int i = 0, count = tutorials.Count; i < count; i++)
            {
                // Forced tutorials are always marked unfinished, whatever their saved slot says.
                if (tutorials[i].IsForce())
                {
                    tutorials[i].SetFinish(false);
                }
                else
                {
                    tutorials[i].SetFinish(playerRecordInfo.tutorialRecord[i] == (int)eTutorialState.Finish);
                }
            }
        }

        public void AddTutorial(BaseTutorial t)
        {
            tutorials.Add(t);
            t.SetCb(FinishTutorial);
        }

        public virtual void InitTutorials()
        {
        }

        public void OnUpdate()
        {
            if (currentTutorial != null)
            {
                currentTutorial.OnUpdateCheck();
            }
        }

        private void OnTutorial(params object[] args)
        {
            int id = (int)args[0];
            StartTutorial(id);
        }

        private void OnTutorialFinish(params object[] args)
        {
            if (currentTutorial.IsFinish() == false)
            {
                currentTutorial.OnFinish();
            }
        }

        /// <summary>
        /// 开始新手引导
        /// </summary>
        /// <param name="id"></param>
        public void StartTutorial(int id)
        {
            // Leaving an unfinished tutorial writes UnFinish to its slot before switching. If
            // tutorials[id] is already finished, nothing starts and currentTutorial keeps its old
            // value, and an id outside the list throws.
            if (currentTutorial != null && currentTutorial.IsFinish() == false)
            {
                RefreshPlayerRecordInfo((int)eTutorialState.UnFinish);
            }

            RefreshTutorialFinishes();
            if (tutorials[id].IsFinish() == false)
            {
                currentTutorial = tutorials[id];
                currentTutorial.OnStart();
            }
        }

        /// <summary>
        /// 完成新手引导
        /// </summary>
        public void FinishTutorial()
        {
            RefreshPlayerRecordInfo((int)eTutorialState.Finish);
            RefreshTutorialFinishes();
            // Cleared only after saving, because RefreshPlayerRecordInfo finds the slot through
            // currentTutorial; clearing it also stops OnUpdate from polling.
            currentTutorial = null;
        }

        /// <summary>
        /// 存储完成情况到本地
        /// </summary>
        public void RefreshPlayerRecordInfo(int result)
        {
            PlayerRecordInfo info = saveMgr.Load<PlayerRecordInfo>();
            // IndexOf returns -1 when currentTutorial is null or not in the list, and the indexer
            // then throws, so this needs a tutorial in progress.
            int index = tutorials.IndexOf(currentTutorial);
            info.tutorialRecord[index] = result;
            saveMgr.Save<PlayerRecordInfo>(info);
        }

        public bool IsInited()
        {
            return saveMgr.IsInited();
        }

        public bool CanSkip()
        {
            return true;
        }

        public void Dispose()
        {
            tutorials.Clear();
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
    }
}
