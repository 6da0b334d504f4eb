/*
 * A bindable group of navigation pages. Each settable property stores its value and raises a
 * change notification under its own name through ViewModelBase; OtherElement and
 * AnalysisSettingButton raise none. Group visibility (shown by default) and content visibility
 * (hidden by default) are separate flags, and PcrPageNavigator treats the first group whose
 * content is visible as the current one. Pages holds the PageInfo items that the navigator
 * searches by PageUri, while the navigator matches groups by GroupName.
 */
using System;
using System.Collections.Generic;
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Commons.Util;
using PellaRa.BridaRa.Services;
using System.Windows;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// ページグループ
    /// </summary>
    public class PageGroup : ViewModelBase
    {
        /// <summary>
        /// 表題
        /// </summary>
        public string GroupTitle
        {
            get
            {
                return _GroupTitle;
            }
            // Setters in this class assign and then notify without comparing, so assigning the
            // same value still raises PropertyChanged.
            set
            {
                _GroupTitle = value;
                OnPropertyChanged("GroupTitle");
            }
        }

        private string _GroupTitle;

        /// <summary>
        /// グループの名前
        /// </summary>
        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
                OnPropertyChanged("GroupName");
            }
        }
        private string _GroupName;

        /// <summary>
        /// グループのキーワード
        /// </summary>
        public string GroupKey
        {
            get
            {
                return _GroupKey;
            }
            set
            {
                _GroupKey = value;
                OnPropertyChanged("GroupKey");
            }
        }
        private string _GroupKey;

        /// <summary>
        /// Groups start visible; the navigator's HiddenGroup and ShowGroup toggle this flag.
        /// </summary>
        private bool _GroupVisibility = true;
        /// <summary>
        /// グループを表示するかどうか
        /// </summary>
        public bool GroupVisibility
        {
            get
            {
                return _GroupVisibility;
            }
            set
            {
                _GroupVisibility = value;
                OnPropertyChanged("GroupVisibility");
            }
        }

        /// <summary>
        /// グループの内容は表示するかどうか
        /// </summary>
        private bool _GroupContentVisibility = false;
        /// <summary>
        /// Starts false. GetCurrentPageGroupName in the navigator returns the first group that has
        /// this flag set.
        /// </summary>
        public bool GroupContentVisibility
        {
            get
            {
                return _GroupContentVisibility;
            }
            set
            {
                _GroupContentVisibility = value;
                OnPropertyChanged("GroupContentVisibility");
            }
        }

        /// <summary>
        /// グループ绑定ICON  
        /// </summary>
        public string IconKey
        {
            get
            {
                return _IconKey;
            }
            set
            {
                _IconKey = value;
                OnPropertyChanged("IconKey");
            }
        }
        private string _IconKey;

        /// <summary>
        /// あるかどうか
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                // Under the theme named telmerex the group always stays selected, whatever value
                // is assigned, and the notification is still raised.
                if (AppHelper.CurrentTheme.GetThemeName().Equals("telmerex")) _IsSelected = true;
                else _IsSelected = value;
                // Raised on every assignment, including when the forced value equals the old one.
                OnPropertyChanged("IsSelected");
            }
        }
        private bool _IsSelected;

        /// <summary>
        /// ページのセット
        /// </summary>
        public ICollection<PageInfo> Pages
        {
            get
            {
                return _Pages;
            }
            set
            {
                _Pages = value;
                OnPropertyChanged("Pages");
            }
        }
        /// <summary>
        /// Only replacing the whole collection raises a notification here; changes inside it are
        /// reported only if the assigned collection notifies on its own.
        /// </summary>
        private ICollection<PageInfo> _Pages;


        #region グループに直接表示したコントロールの設定

        private UIElement _OtherElement;

        /// <summary>
        /// Holds a control shown directly in the group. The setter raises no notification, so a
        /// binding sees a new value only when it reads again.
        /// </summary>
        public UIElement OtherElement
        {
            get
            {
                return _OtherElement;
            }
            set
            {
                _OtherElement = value;
            }
        }

        /// <summary>
        /// 分析のボタンを設定する
        /// </summary>
        public UIElement AnalysisSettingButton { get; set; }

        #endregion
    }


}
