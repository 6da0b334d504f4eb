/*
 * Exposes one QC rule to a view. Description, Value and IsUsed read from and write to the wrapped
 * rule. Result and QcResults hold evaluation output that is supplied from outside through
 * SetResults. Value edits go through KnownQcRules.SetRuleValue, and the Value notification is
 * raised only when that call returns true.
 */
using PellaRa.BridaRa.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class QcRuleViewModel : ViewModelBase
    {
        public readonly QcRule Rule;
        private IEnumerable<QcRuleResult> _qcResults;
        private string _result;

        public QcRuleViewModel(QcRule rule)
        {
            Rule = rule;
        }

        public string Description
        {
            get
            {
                return Rule.Description;
            }
        }

        public string Value
        {
            get
            {
                return Rule.DisplayValue;
            }
            set
            {
                // When SetRuleValue returns false, no notification is raised and the view keeps
                // showing the previous DisplayValue.
                if (KnownQcRules.SetRuleValue(Rule, value))
                {
                    OnPropertyChanged("Value");
                }
            }
        }

        public bool IsUsed
        {
            get
            {
                return Rule.IsUsed;
            }
            set
            {
                if (Rule.IsUsed != value)
                {
                    Rule.IsUsed = value;
                    OnPropertyChanged("IsUsed");
                }
            }
        }

        public string Result
        {
            get
            {
                return _result;
            }
        }

        public IEnumerable<QcRuleResult> QcResults
        {
            get
            {
                return _qcResults;
            }
        }

        /// <summary>
        /// Both values are stored together, but only Result is announced, so a view bound to
        /// QcResults picks up the new list only when it re-reads the property.
        /// </summary>
        public void SetResults(IEnumerable<QcRuleResult> results, string dispalyResult)
        {
            _qcResults = results;
            _result = dispalyResult;
            OnPropertyChanged("Result");
        }
    }
}
