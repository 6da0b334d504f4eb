/*
 * Edits a study's name plus two entries of its Properties store, UserName and StudyComment,
 * writing straight to the wrapped model. A deep-cloned baseline taken at construction lets
 * IsChanged compare it with the live model through AreEqual. AcceptChange clones the current state
 * as the new baseline, so IsChanged returns false until the next edit.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class GeneStudyInfoViewModel : ViewModelBase
    {
        private GeneStudyInfo _oldStudyInfo;

        public GeneStudyInfoViewModel(GeneStudyInfo studyInfo)
        {
            this.StudyInfo = studyInfo;
            this._oldStudyInfo = studyInfo.DeepClone();
        }

        public readonly GeneStudyInfo StudyInfo;

        public string StudyName
        {
            get
            {
                return StudyInfo.StudyName;
            }
            set
            {
                StudyInfo.StudyName = value;
                OnPropertyChanged("StudyName");
            }
        }

        public string UserName
        {
            get
            {
                return StudyInfo.Properties.Get("UserName");
            }
            set
            {
                StudyInfo.Properties.Set("UserName", value);
                OnPropertyChanged("UserName");
            }
        }

        public string StudyComment
        {
            get
            {
                return StudyInfo.Properties.Get("StudyComment");
            }
            set
            {
                StudyInfo.Properties.Set("StudyComment", value);
                OnPropertyChanged("StudyComment");
            }
        }

        /// <summary>
        /// Plain flag that nothing here sets or reads; IsChanged does not consider it.
        /// </summary>
        public bool IsStudyExperimentChanged { get; set; }

        public bool IsChanged()
        {
            return !_oldStudyInfo.AreEqual(StudyInfo);
        }

        public void AcceptChange()
        {
            _oldStudyInfo = this.StudyInfo.DeepClone();
        }
    }
}
