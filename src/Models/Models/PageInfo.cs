/*
 * Describes one navigation page: its Uri, title, icon and data-context keys, its owning PageGroup,
 * and bindable flags for checked, visible and enabled state. PcrPageNavigator finds pages by
 * PageUri within a group and drives these flags. IsChecked has two write paths. The property
 * notifies only on a real change. SetIsChecked changes the field silently, so bindings keep
 * showing the old state until IsChecked is raised again.
 */
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Models.Events;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// ページ情報
    /// </summary>
    public class PageInfo : ViewModelBase
    {
        /// <summary>
        /// Leaves OwnerPageGroup null; it can be set later through the property.
        /// </summary>
        public PageInfo()
        {
        }

        /// <summary>
        /// Links the page back to its group only; the group's Pages collection is not changed here.
        /// </summary>
        public PageInfo(PageGroup pg)
        {
            OwnerPageGroup = pg;
        }

        /// <summary>
        /// あなたはURI
        /// </summary>
        public string PageUri
        {
            get
            {
                return _PageUri;
            }
            set
            {
                _PageUri = value;
                OnPropertyChanged("PageUri");
            }
        }

        private string _PageUri;

        /// <summary>
        /// ページの表題
        /// </summary>
        public string PageTitle
        {
            get
            {
                return _PageTitle;
            }
            set
            {
                _PageTitle = value;
                OnPropertyChanged("PageTitle");
            }
        }

        private string _PageTitle;

        /// <summary>
        /// グループキーワード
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
        /// あるかどうかを選択した
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                // Equal values return early, so when Navigate clears every page, only pages that
                // were checked raise a notification.
                if (_IsChecked == value) return;
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Pages start unchecked.
        /// </summary>
        private bool _IsChecked = false;

        /// <summary>
        /// 選択状態を設定する
        /// </summary>
        /// <param name="isCheck"></param>
        public void SetIsChecked(bool isCheck)
        {
            // Bypasses the change notification. The navigator uses it in HiddenPage and
            // SetCheckStatus.
            _IsChecked = isCheck;
        }

        /// <summary>
        /// Pages start visible; HiddenPage clears this flag and ShowPage sets it.
        /// </summary>
        private bool _Visibility = true;
        /// <summary>
        /// ページを表示するかどうか
        /// </summary>
        public bool Visibility
        {
            get
            {
                return _Visibility;
            }
            set
            {

                _Visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        /// ページの表题ICON 与えられたstringリソース付き名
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
        /// DataContext
        /// </summary>
        public string DataContextKey
        {
            get
            {
                return _DataContextKey;
            }
            set
            {
                _DataContextKey = value;
                OnPropertyChanged("DataContextKey");
            }
        }

        private string _DataContextKey;

        /// <summary>
        /// ページの対応するページグループをつまむ
        /// </summary>
        public PageGroup OwnerPageGroup
        {
            get
            {
                return _OwnerPageGroup;
            }
            set
            {
                _OwnerPageGroup = value;
                OnPropertyChanged("OwnerPageGroup");
            }
        }

        private PageGroup _OwnerPageGroup;

        /// <summary>
        /// Hint内の場所
        /// </summary>
        public ItemPosition ItemPosition
        {
            // Plain auto-property without notification, so a change after binding is not pushed to
            // the view.
            get;
            set;
        }

        /// <summary>
        ///　使てきるかどうか
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Pages start enabled. DisableGroup, DisablePage and DisablePageThenCheckNextPage clear
        /// this flag, and EnableGroup sets it again for the whole group.
        /// </summary>
        private bool _IsEnabled = true;

    }
}
