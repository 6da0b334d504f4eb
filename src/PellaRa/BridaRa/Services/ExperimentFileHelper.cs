using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Reads and writes experiment files: JSON holding a file type and the experiment. Objects
    /// met twice (an assay in a detector and in a well task, a detector behind its assays, a
    /// stage behind its steps) are written once and referred to by id after that.
    /// </summary>
    public static class ExperimentFileHelper
    {
        private const string ExperimentFileType = "BridaRa.Experiment";
        private const string AndroidFileType = "BridaRa.AndroidExperiment";

        /// <summary>
        /// A serializer is made for each file, as it keeps the ids of the objects it has met.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new SettablePropertiesResolver()
        };

        public static void Save(string path, Experiment e)
        {
            Write(path, ExperimentFileType, e);
        }

        public static Experiment Load(string filePath)
        {
            return Read<Experiment>(filePath, ExperimentFileType);
        }

        /// <summary>
        /// Writes the experiment's setup in the Android form; no raw data or results.
        /// </summary>
        public static void SaveAndroidExperiment(string path, Experiment e)
        {
            Write(path, AndroidFileType, new Models.JsonModel.Experiment
            {
                Experiment_Property = e.Experiment_Property,
                Plate = e.Plate,
                Detector_Collection = e.Detector_Collection,
                Dye_Collection = e.Dye_Collection,
                Sample_Collection = e.Sample_Collection,
                Run_Program = e.Run_Program
            });
        }

        internal static Models.JsonModel.Experiment LoadAndroidExperiment(string path)
        {
            return Read<Models.JsonModel.Experiment>(path, AndroidFileType);
        }

        private static void Write(string path, string fileType, object value)
        {
            var file = new JObject { { "FileType", fileType }, { "Content", JToken.FromObject(value, JsonSerializer.Create(Settings)) } };
            File.WriteAllText(path, file.ToString());
        }

        /// <summary>
        /// Throws InvalidDataException when the file is not JSON or holds another file type.
        /// </summary>
        private static T Read<T>(string path, string fileType)
        {
            JObject file;
            try
            {
                file = JObject.Parse(File.ReadAllText(path));
            }
            catch (JsonReaderException ex)
            {
                throw new InvalidDataException(path + " is not a " + fileType + " file.", ex);
            }
            if ((string)file["FileType"] != fileType)
                throw new InvalidDataException(path + " is not a " + fileType + " file.");
            return file["Content"].ToObject<T>(JsonSerializer.Create(Settings));
        }

        /// <summary>
        /// Keeps the properties that have a setter, public or not; computed ones are left out.
        /// Get-only collections made by a constructor (Detector.Assays, RunStage.Steps) are
        /// filled in place, so they set their items' back-references themselves.
        /// </summary>
        private class SettablePropertiesResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                var info = member as PropertyInfo;
                if (info != null && info.GetSetMethod(true) == null)
                    property.Ignored = true;
                return property;
            }
        }
    }
}
