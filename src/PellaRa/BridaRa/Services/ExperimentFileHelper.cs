using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// stage behind its steps) are written once and referred to by id after that; the standard
    /// curves are keyed by the ids of their assays.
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
            ContractResolver = new SettablePropertiesResolver(),
            Converters = { new StdCurveResultsConverter() }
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
        /// filled in place, so they set their items' back-references themselves. The curves of
        /// CtData, keyed by channel and well, are written as a list of key and value pairs.
        /// </summary>
        private class SettablePropertiesResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                return objectType == typeof(Dictionary<(int, int), double[]>) ? CreateArrayContract(objectType) : base.CreateContract(objectType);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                var info = member as PropertyInfo;
                if (info != null && info.GetSetMethod(true) == null)
                    property.Ignored = true;
                return property;
            }
        }

        /// <summary>
        /// Writes the standard curves as an object whose property names are the ids of their
        /// assays, which the plate and the targets have written before. The curve of an assay that
        /// the experiment no longer holds is left out.
        /// </summary>
        private class StdCurveResultsConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(Dictionary<Assay, StandardCurveResult>);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                foreach (var curve in (Dictionary<Assay, StandardCurveResult>)value)
                {
                    if (!serializer.ReferenceResolver.IsReferenced(serializer, curve.Key)) continue;
                    writer.WritePropertyName(serializer.ReferenceResolver.GetReference(serializer, curve.Key));
                    serializer.Serialize(writer, curve.Value);
                }
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var curves = new Dictionary<Assay, StandardCurveResult>();
                foreach (var p in JObject.Load(reader).Properties().Where(p => p.Name != "$id"))
                    curves.Add((Assay)serializer.ReferenceResolver.ResolveReference(serializer, p.Name), p.Value.ToObject<StandardCurveResult>(serializer));
                return curves;
            }
        }
    }
}
