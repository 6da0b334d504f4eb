using System.Windows;
using System.Windows.Controls;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// ステータスバーのコントローラ
    /// </summary>
    public class StatusBarController
    {
        /// <summary> 
        ///　表示される領域
        /// </summary>
        Panel panel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p"></param>
        public StatusBarController(Panel p)
        {
            panel = p;
        }

        /// <summary>
        ///　新しいものを表示するstring
        /// </summary>
        /// <param name="str"></param>
        public void SetCurrentItem(string str)
        {
            TextBlock block = new TextBlock();
            block.Text = str;
            // Wraps plain text in a new TextBlock, replacing whatever is currently shown.
            SetCurrentItem(block);
        }


        /// <summary>
        ///　新しいものを表示する
        /// </summary>
        /// <param name="element"></param>
        public void SetCurrentItem(UIElement element)
        {
            if (panel.Children.Count > 0)
            {
                // Clears first so the new element is always the only child and becomes index 0.
                panel.Children.Clear();
            }
            panel.Children.Add(element);
        }

        /// <summary>
        /// アクセスすでに表示されるもの
        /// </summary>
        /// <returns></returns>
        public UIElement GetCurrentElement()
        {
            // Returns null when nothing has been shown yet.
            if (panel.Children.Count > 0)
            {
                return panel.Children[0];
            }
            return null;
        }

    }


    /// <summary>
    /// ステータスバー系領域の仕事を管理する
    /// 現在何が示されたか、　情報を貯える
    /// ControllerはViewを表す
    /// </summary>
    public class StatusBarManger
    {
        /// <summary>
        /// コントローラ
        /// </summary>
        public StatusBarController StatusBarController { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="controller"></param>
        public StatusBarManger(StatusBarController controller)
        {
            this.StatusBarController = controller;
        }

        /// <summary>
        /// 現在表示されている
        /// </summary>
        public object currentStatusBarItem { get; set; }

        /// <summary>
        /// 前に表示したもの
        /// </summary>
        public object lastStatusBarItem { get; set; }

        /// <summary>
        /// 　文字列を前に表示したものとして記録する
        /// </summary>
        /// <param name="str"></param>
        public void SetCurrentItem(string str)
        {
            // Stores the text only as the last item; nothing is displayed and the current item is
            // not changed.
            lastStatusBarItem = str;
        }

        /// <param name="element"></param>
        public void SetCurrentItem(UIElement element)
        {

        }

    }
}
