/*
 * Base for the documents opened in the view. It holds the type, a page navigator, title, tooltip,
 * file path and state flags, and the ExperimentViewModel or GeneStudyInfoViewModel that subclasses
 * set in their constructors. Most setters raise PropertyChanged through OnPropertyChanged: some
 * compare first and skip equal values, while others notify on every assignment. Setting MainPage
 * hands this document to a page implementing IPcrMainPage, which is where the navigator later
 * reads its page groups. ToString builds the default tooltip label, and Dispose drops the
 * navigator and disposes the main page.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Util;
using PellaRa.BridaRa.View.Models.Enums;
using PellaRa.BridaRa.View.Models.ViewModels;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// Implements INotifyPropertyChanged itself rather than deriving from ViewModelBase. It is
    /// IDisposable so that PcrDocumentCollection can dispose a document when it is removed.
    /// </summary>
    public class PcrDocument : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 文書型
        /// </summary>
        public virtual PcrDocumentType DocumentType { get; set; }

        /// <summary>
        /// ページナビゲーター
        /// </summary>
        public PcrPageNavigator PcrPageNavigator { get; protected set; }

        /// <summary>
        /// ステータスバーマネージャー
        /// </summary>
        [Obsolete("Wait To Delete...")]
        public StatusBarManger StatusBarManger { get; set; }

        /// <summary>
        /// 　文書の番号
        /// </summary>
        public string Id { get; set; }


        /// <summary>
        /// SERVEREXPR ページが開くかどうか
        /// </summary>
        [Obsolete("Wait To Delete...")]
        public bool IsOpenServerExpr { get; set; }

        /// <summary>
        /// 閉じられるかどうか
        /// </summary>
        public bool CloseAble
        {
            get
            {
                return _CloseAble;
            }
            set
            {
                _CloseAble = value;
                OnPropertyChanged("CloseAble");
            }

        }

        /// <summary>
        /// New documents can be closed unless a caller clears this flag.
        /// </summary>
        private bool _CloseAble = true;

        /// <summary>
        /// 　プランをする
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _IsRunning;
            }
            set
            {
                // Equal values return early, so setting the same running state raises nothing.
                if (_IsRunning == value) return;
                _IsRunning = value;
                OnPropertyChanged("IsRunning");
            }
        }

        private bool _IsRunning = false;

        private string _Title;

        /// <summary>
        /// 　表題
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        private string _Tooltip;

        /// <summary>
        /// 　ツール·キット
        /// </summary>
        public string Tooltip
        {
            get
            {
                // An unset or empty tooltip falls back to ToString. Example: a Relative document
                // whose experiment is named Run1 shows the localized Standard label followed by "
                // Run1".
                if (String.IsNullOrEmpty(_Tooltip))
                {
                    return ToString();
                }
                return _Tooltip;
            }
            set
            {
                _Tooltip = value;
                OnPropertyChanged("Tooltip");
            }
        }

        private string _FilePath;

        /// <summary>
        /// 　ファイルパス
        /// </summary>
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
                // FilePath also becomes the tooltip, so Tooltip is raised before FilePath. A null
                // or empty path sends the tooltip back to the ToString label.
                Tooltip = value;
                OnPropertyChanged("FilePath");
            }
        }

        private bool _HasChanged = false;

        /// <summary>
        /// 　あるかどうか
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return _HasChanged;
            }
            set
            {
                _HasChanged = value;
                OnPropertyChanged("HasChanged");
            }
        }

        /// <summary>
        /// 　文書の内容
        /// </summary>
        public Experiment Experiment
        {
            get
            {
                // GeneStudy documents and the parameterless RelativeDocument never set
                // ExperimentViewModel, so for them this returns null.
                if (ExperimentViewModel == null) return null;
                return ExperimentViewModel.Experiment;
            }
        }

        /// <summary>
        /// 実験モデル
        /// </summary>
        public ExperimentViewModel ExperimentViewModel
        {
            get
            {
                return _ExperimentViewModel;
            }
            // Only subclasses set this, in their constructors, and no notification is raised.
            protected set
            {
                _ExperimentViewModel = value;

            }
        }

        /// <summary>
        /// スタディーモデル
        /// </summary>
        public GeneStudyInfoViewModel StudyViewModel { get; protected set; }

        private ExperimentViewModel _ExperimentViewModel;

        /// <summary>
        /// 　視覚主ページ
        /// </summary>
        public Control MainPage
        {
            get
            {
                return _MainPage;
            }
            set
            {
                _MainPage = value;
                // The value must not be null, since GetType is called on it. Only an IPcrMainPage
                // receives the back-reference, and PcrPageNavigator needs MainPage to be one.
                if (typeof(IPcrMainPage).IsAssignableFrom(_MainPage.GetType()))
                {
                    (_MainPage as IPcrMainPage).BaseDocument = this;
                }
            }
        }

        private Control _MainPage;

        /// <summary>
        /// 　あるかどうかをも
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                // Equal values return early, so reselecting the same document raises nothing.
                if (_IsSelected == value) return;
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }


        public bool IsDocumentEditAble
        {
            get
            {
                return _IsDocumentEditAble;
            }
            set
            {
                // Equal values return early, as with IsSelected.
                if (_IsDocumentEditAble == value) return;
                _IsDocumentEditAble = value;
                OnPropertyChanged("IsDocumentEditAble");
            }
        }





        private bool _IsSelected = false;
        private bool _IsDocumentEditAble = true;

        /// <summary>
        /// 表示文字列への変換
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The label is the type string, a space, then the experiment name. Without an
            // experiment the result ends in a trailing space.
            var typeLabel = docmentType2Str();
            var name = "";
            if (Experiment != null)
            {
                name = Experiment.Experiment_Property.Name;
            }
            return typeLabel + " " + name;
        }

        private string docmentType2Str()
        {
            // GeneStudy uses the document's own Title, and Relative maps to the Standard
            // experiment type's localized text. Any type not listed yields an empty label.
            switch (DocumentType)
            {
                case PcrDocumentType.GeneStudy:
                    return this.Title;
                case PcrDocumentType.Relative:
                    return Commons.Util.EnumHelper.GetLocalizationString(PellaRa.BridaRa.Models.ExperimentType.Standard);
                case PcrDocumentType.Absolute:
                    return Commons.Util.EnumHelper.GetLocalizationString(PellaRa.BridaRa.Models.ExperimentType.Absolute);
                case PcrDocumentType.SNP:
                    return Commons.Util.EnumHelper.GetLocalizationString(PellaRa.BridaRa.Models.ExperimentType.SNPs);
                case PcrDocumentType.HRM:
                    return Commons.Util.EnumHelper.GetLocalizationString(PellaRa.BridaRa.Models.ExperimentType.HRM);
                case PcrDocumentType.Home:
                    return I18nHelper.GetMessage("MainWindow.Home");
                case PcrDocumentType.Unknown:
                    // Returned as a literal and not localized.
                    return "Unknow";
            }

            return "";
        }



        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }




        #region IDisposable の実装

        public void Dispose()
        {
            // After Dispose PcrPageNavigator is null, so a removed document must not be navigated.
            PcrPageNavigator = null;
            StatusBarManger = null;
            // The main page is disposed only when it implements IDisposable; otherwise it is left
            // as is and stays referenced.
            if (MainPage is IDisposable)
            {
                (MainPage as IDisposable).Dispose();
            }
        }


        #endregion

    }
}
