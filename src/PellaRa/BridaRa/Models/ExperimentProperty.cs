/*
 * Holds an experiment's name, type, comment, user name and passive reference dye name; the JSON
 * Experiment keeps one as Experiment_Property.
 */
namespace PellaRa.BridaRa.Models
{
    public class ExperimentProperty
    {
        public string Name { get; set; }

        public ExperimentType ExperimentType { get; set; }

        public string Comment { get; set; }

        public string UserName { get; set; }

        public string PassiveReferenceDyeName { get; set; }
    }
}
