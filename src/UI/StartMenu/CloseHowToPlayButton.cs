/*
 * Plays the how-to-play hide animation and does the base object toggling only after it finishes.
 */
namespace GameScene.UI.StartMenu
{
    public class CloseHowToPlayButton : Close
    {
        public HowToPlayMenu HowToPlayMenu;

        public override void OnClick()
        {
            HowToPlayMenu.Hide(OnMenuHide);
        }

        private void OnMenuHide()
        {
            TurnOnNeededObjects();
            TurnOffNeededObjects();
        }
    }
}
