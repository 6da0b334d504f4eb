/*
 * A tree node for templates, made of a Path and a list of child nodes.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class TemplateModel
    {
        private string _Path ;
        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                _Path = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so a new node can take children without setup. The setter may
        /// replace it, including with null.
        /// </summary>
        private List<TemplateModel> _SubTemplate = new List<TemplateModel>();
        public List<TemplateModel> SubTemplates
        {
            get { return _SubTemplate; }
            set { _SubTemplate = value; }
        }

    }
}
