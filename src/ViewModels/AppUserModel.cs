/*
 * View models for user administration. AppUserModel wraps an AppUser, and most of its properties
 * read and write the user directly, mapping the user type and disabled flag to localized enum
 * text. It also holds a display index and a collection of AppUserPermissionModel items. Each of
 * those items names one PermissionItems value and carries selection state and display strings that
 * raise change notifications.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Models.ViewModels;
using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.View.ViewModels
{
    public class AppUserModel : ViewModelBase
    {
        /// <summary>
        /// 自定义序号
        /// </summary>
        private int _DisplayIndex;

        public AppUserModel(AppUser user)
        {
            appUser = user;
        }
        public AppUser appUser { get; set; }

        public int DisplayIndex
        { 
            get => _DisplayIndex;
            set
            {
                _DisplayIndex = value;
                OnPropertyChanged("DisplayIndex");
            } 
        }

        public string UserName
        {
            get => appUser.UserName;
        }
        public string UserTypeNm
        {
            // Turns the stored user type into text, parses that as a UserType member, then
            // localizes it.
            get => I18nHelper.GetEnumText((UserType)System.Enum.Parse(typeof(UserType), appUser.UserType.ToString()));
            // The assigned value is ignored; setting only raises a change notification so bindings
            // read the text again.
            set => OnPropertyChanged("UserTypeNm");
        }

        public bool CanEnabled
        {
            // True only for an operator.
            get => appUser.UserType == (int)UserType.Operator;
        }
        public string DisabledName
        {
            get
            {
                // A disabled user shows the localized IsDisable text; any other user shows the
                // Disable text.
                if (appUser.IsDisabled)
                {
                    return I18nHelper.GetEnumText(UserDisabled.IsDisable);
                }
                else
                {
                    return I18nHelper.GetEnumText(UserDisabled.Disable);
                }
            }
            set
            {
                // Only text matching the localized IsDisable text disables the user; any other
                // string enables the user.
                appUser.IsDisabled = value.Equals(I18nHelper.GetEnumText(UserDisabled.IsDisable));
                OnPropertyChanged("DisabledName");
            }
        }

        public int UserDisabledInt
        {
            // Maps the flag to the UserDisabled numbers so a numeric binding sees the same state
            // as DisabledName.
            get=>appUser.IsDisabled ? (int)UserDisabled.IsDisable : (int)UserDisabled.Disable;
            set {
                // Only IsDisable sets the disabled flag; any other number clears it.
                appUser.IsDisabled = value==(int)UserDisabled.IsDisable;OnPropertyChanged("UserDisabledInt");
            }
        }
        public string CreateTime
        {
            get => appUser.CreateTime;
        }
        public string LoginTime
        {
            get => appUser.LoginTime;
        }

       
        /// <summary>
        /// Starts as an empty collection, so it is never null unless a caller assigns null.
        /// </summary>
        public ObservableCollection<AppUserPermissionModel> PermissionModels
        {
            get => _PermissionModels;
            set { _PermissionModels = value; } 
        }
        private ObservableCollection<AppUserPermissionModel> _PermissionModels = new ObservableCollection<AppUserPermissionModel>();


        public string Permissions
        {
            // Reads the user's Permission as a string, and the setter writes the given string back
            // unchanged.
            get => appUser.Permission.ToString();
            set { appUser.Permission= value; } 
        }


    }

    /// <summary>
    /// One selectable permission entry for a user, identified by PermEm, with display label and
    /// text.
    /// </summary>
    public class AppUserPermissionModel : ViewModelBase
    {
        private bool _IsSelectable = false;
        private bool _IsSelected = false;

        private string _Label;
        private string _Text;
        /// <summary>
        /// Set only by the two-argument constructor; it stays null when the item-only constructor
        /// is used.
        /// </summary>
        public readonly AppUserModel Parent;
        public readonly PermissionItems PermEm;

        public AppUserPermissionModel(AppUserModel user, PermissionItems item)
        {
            Parent = user;
            PermEm = item;
        }

        public AppUserPermissionModel(PermissionItems item)
        {
            PermEm = item;
        }


        public bool IsSelectable
        {
            get
            {
                return this._IsSelectable;
            }
            set
            {
                this._IsSelectable = value;
                this.OnPropertyChanged("IsSelectable");
            }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Each setter here assigns the value and then notifies, even when the value did
                // not change.
                this._IsSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        public string Label
        {
            get { return _Label; }
            set
            {
                this._Label = value;
                this.OnPropertyChanged("Label");
            }
        }

        public string Text
        {
            get { return _Text; }
            set
            {
                this._Text = value;
                this.OnPropertyChanged("Text");
            }
        }
    }
}
