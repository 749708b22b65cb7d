/*
 * Keeps one platform container per game model, keyed by game name, and shows one at a time.
 * Initialize builds them all, shows "binary" and then follows game selection. A switch exits the
 * old container, turns every container back on, swaps the child, enters the new one and raises
 * OnPlatformChanged. ShutDown and TurnOn reach every container and are guarded by a shared flag,
 * so repeated calls do nothing.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class GUIContainerPlatform : GUILayoutPanel, IMVCItem
    {
        private Dictionary<string, GUIAbstractPlatformContainer> mContainers = new Dictionary<string, GUIAbstractPlatformContainer>();
        private GUIAbstractPlatformContainer mPlatformContainer;
        private IGameLayoutScreenMatcher mPlatformMatcher;
        private bool mIsPlatformContainerShutDown;

        public GUIContainerPlatform(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Platform)
        {
            mPlatformMatcher = new AppDeskMatcher(
                new GameCustomAnchorMatcher(new UnityEngine.Vector2(0, 0)),
                new GameCustomAnchorMatcher(new UnityEngine.Vector2(0, 0)),
                new GameCustomAnchorMatcher(new UnityEngine.Vector2(1, 1)),
                new GameCustomAnchorMatcher(new UnityEngine.Vector2(1, 1)));
        }

        public event EventHandler OnPlatformChanged;

        public GUIAbstractPlatformContainer Platform { get { return mPlatformContainer; }  }

        public void Initialize() {
            foreach (GameLogicBase logic in Game.Model.GameModels)
            {
                // Dictionary.Add throws when two game models share a name.
                mContainers.Add(logic.GameName, logic.CreatePlatformComponent(Game, "Fill"));
            }
            // If no container is named "binary", TryGetValue leaves mPlatformContainer null;
            // nothing is shown, yet OnPlatformChanged is still raised.
            SwitchPlatform("binary");
            Game.Model.GameSelectionModel.SelectedGameChanged += selectedGameChange;
            
        }

        void selectedGameChange(object sender, GameLogicBase game)
        {
            GameLogger.DebugLog("PlatformSwitch " + game.GameName);
            SwitchPlatform(game.GameName);
        }

        /// <summary>
        /// With no current container this does nothing; otherwise it maps to Enter or Exit.
        /// </summary>
        public void SetActive(bool isActive) { 
            if(mPlatformContainer == null) {
                return;
            }
            if(isActive) {
                mPlatformContainer.Enter();
            } else {
                mPlatformContainer.Exit();
            }
        }

        public void SwitchPlatform(string platformId)
        {
            if (mPlatformContainer != null)
            {
                // Selecting the game already shown is a no-op and raises no event.
                if (mPlatformContainer.PlatfromName == platformId)
                {
                    return;
                }
                mPlatformContainer.Exit();
                // Turning all containers back on before the swap means a switch also undoes an
                // earlier ShutDown.
                TurnOn();
                RemoveChild(mPlatformContainer);
            }
            // On a miss TryGetValue sets mPlatformContainer to null, so the old container is gone
            // and SetActive has nothing to act on.
            if (mContainers.TryGetValue(platformId,out mPlatformContainer)) {
                AddChild(mPlatformContainer);
                mPlatformContainer.OverrideMatcher = mPlatformMatcher;
                mPlatformContainer.Enter();
                mPlatformContainer.RefreshData();
            }
            if (OnPlatformChanged != null)
            {
                OnPlatformChanged(this, EventArgs.Empty);
            }       
        }

        public void ShutDown()
        {
            
            // The flag makes repeated calls no-ops until TurnOn clears it.
            if (!mIsPlatformContainerShutDown)
            {
                foreach (GUIAbstractPlatformContainer platform in mContainers.Values)
                {
                    platform.ShutDown();
                }
                mIsPlatformContainerShutDown = true;
                ((PrivotiaApplication)Game).MainScreen.InfoContainer.WidgetCalendar.Visible = false;
            }
            
        }

        public void TurnOn()
        {
            if(mIsPlatformContainerShutDown)
            {
                foreach (GUIAbstractPlatformContainer platform in mContainers.Values)
                {
                    platform.TurnOn();
                }
                mIsPlatformContainerShutDown = false;
                // The calendar widget returns only when the config enables ShowCandle; ShutDown
                // hides it every time.
                if (Game.Model.Config.ShowCandle) {
                    ((PrivotiaApplication)Game).MainScreen.InfoContainer.WidgetCalendar.Visible = true;
                }
            }
            
        }
    }
}
