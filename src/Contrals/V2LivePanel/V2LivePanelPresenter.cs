/*
 * Connects the live panel view to its model. The setters write each value into the model first and
 * then into the view, so reflashView can later rebuild the view from the model alone. The start
 * and stop methods attach the live window's click handlers to the concrete view's buttons, and all
 * but stopStreaming also make the button visible. Those methods cast the view to V2LivePanelView,
 * so they work only with that class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace calvaLio.Contrals.V2LivePanel
{
    /// <summary>
    /// 直播面板：连接状态写入 Model 并显示到 View，按钮点击交给直播窗体的处理方法
    /// </summary>
    public class V2LivePanelPresenter
    {
        private IV2LivePanelView view;
        private IV2LivePanelModel model;

        public V2LivePanelPresenter(IV2LivePanelView view, IV2LivePanelModel model)
        {
            this.view = view;
            this.model = model;
            // Links the view back to this presenter, so one constructor call wires up both
            // directions.
            view.Presenter = this;
        }

        public void setConnectHint(string hint)
        {
            model.ConnectHint = hint;
            view.ConnectStatusHint = hint;
        }

        public void setErrorTitle(string title)
        {
            model.ConnectStatus = title;
            view.ConnectErrorStatus = title;
            view.ShowErrorIcon(true);
        }

        public void setErrorInfo(string info)
        {
            model.ConnectInfo = info;
            view.ConnectErrorInfo = info;
        }

        /// <summary>
        /// 标出第 index 个镜头（0 起）是否连接失败
        /// </summary>
        public void setErrorCameraSx(int index, bool error)
        {
            // Index 0 to 3 selects CameraS1 to CameraS4; any other index throws
            // IndexOutOfRangeException. The box is red on error and lime green otherwise, and
            // ShowErrorIcon(false) hides all four again.
            PictureBox camera = new PictureBox[] { view.CameraS1, view.CameraS2, view.CameraS3, view.CameraS4 }[index];
            camera.BackColor = error ? Color.Red : Color.LimeGreen;
            camera.Visible = true;
        }

        public void reflashView()
        {
            view.ConnectErrorStatus = model.ConnectStatus;
            view.ConnectErrorInfo = model.ConnectInfo;
            view.ConnectStatusHint = model.ConnectHint;
            // The error icon is shown only when the model holds a non-empty status, e.g. after
            // setErrorTitle("x"); an empty status hides the error labels and the lens boxes.
            view.ShowErrorIcon(!string.IsNullOrEmpty(model.ConnectStatus));
        }

        public void hideAll()
        {
            view.HideButton();
            view.ShowErrorIcon(false);
            // Only the hint is cleared in the model; status and info stay there, so a later
            // reflashView shows the previous error again.
            setConnectHint("");
        }

        public void startReinit(EventHandler handler)
        {
            ShowButton(Panel.buttonReinit, handler);
        }

        public void startStreaming(EventHandler handler)
        {
            ShowButton(Panel.buttonStream, handler);
        }

        /// <summary>
        /// 停止按钮在开始推流后才显示
        /// </summary>
        public void stopStreaming(EventHandler handler)
        {
            // Removing before adding keeps repeated calls from stacking the same handler; the
            // button stays hidden until a caller shows it after streaming starts.
            Panel.buttonStop.Click -= handler;
            Panel.buttonStop.Click += handler;
        }

        public void startSetup(EventHandler handler)
        {
            ShowButton(Panel.buttonSetup, handler);
        }

        private V2LivePanelView Panel
        {
            // The cast throws InvalidCastException if the view is any other IV2LivePanelView
            // implementation.
            get { return (V2LivePanelView)view; }
        }

        private static void ShowButton(Button button, EventHandler handler)
        {
            // Removing a handler that is not attached does nothing, so the remove-then-add pair
            // leaves exactly one subscription, however many times it is called.
            button.Click -= handler;
            button.Click += handler;
            button.Visible = true;
        }
    }
}
