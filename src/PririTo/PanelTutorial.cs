/*
 * Opens a UI panel of type T as a tutorial step, optionally pausing the game, and finishes once
 * polling finds the panel gone. OnUpdateCheck must be called repeatedly, and it resumes the game
 * before OnFinish if it paused it.
 */
namespace PririTo
{
    public class PanelTutorial<T>:BaseTutorial where T : UIObject,new()
    {

        private bool stopGame;
        public PanelTutorial(bool _stopGame,bool _force = false) : base (_force){

            stopGame = _stopGame;

        }

        public override void OnStart()
        {
            if (stopGame){
                TimeScaleStatic.PauseGame();
            }
            Mgr.uiMgr.Add<T>();
        }

        public override void OnUpdateCheck()
        {
            if (!IsFinish())
            {
                if (Mgr.uiMgr.Get<T>() == null)
                {
                    if (stopGame)
                    {
                        TimeScaleStatic.ResumeGame();
                    }
                    OnFinish();
                 }
            }
        }
    }
}
