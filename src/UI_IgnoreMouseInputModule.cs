//StandaloneInputModuleのProcess()をオーバーライドして、マウス・タッチ入力を無視する
public class UI_IgnoreMouseInputModule : UnityEngine.EventSystems.StandaloneInputModule
{
        // StandaloneInputModuleがもってるProcessメソッドを上書きします
        public override void Process() {
            // The selected object's update event goes first; if it is used, move and submit are
            // skipped for this frame.
            bool usedEvent = SendUpdateEventToSelectedObject();

            if (eventSystem.sendNavigationEvents)
            {
                if (!usedEvent)
                {
                    usedEvent |= SendMoveEventToSelectedObject();
                }

                if (!usedEvent)
                {
                    // Pointer processing is left out, so mouse and touch input never reach the UI.
                    SendSubmitEventToSelectedObject();
                }
            }

            // Touch Mouse の処理はなし
        }
}
