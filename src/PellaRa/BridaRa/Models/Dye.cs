/*
 * A dye's name, its channel and a custom flag; IsCustom is fixed once the dye is constructed.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A fluorescent dye and the 1-based channel that reads it.
    /// </summary>
    public class Dye
    {
        public Dye(string name, byte channel, bool isCustom)
        {
            Name = name;
            Channel = channel;
            IsCustom = isCustom;
        }

        public string Name { get; set; }

        public byte Channel { get; set; }

        public bool IsCustom { get; private set; }

        public Dye DeepClone()
        {
            // Every field is a string or a value type, so the memberwise copy shares nothing with
            // this dye.
            return (Dye)MemberwiseClone();
        }

        internal bool AreEqual(Dye other)
        {
            return other != null && Name == other.Name && Channel == other.Channel && IsCustom == other.IsCustom;
        }
    }
}
