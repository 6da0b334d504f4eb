using System;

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
            throw new NotImplementedException();
        }
    }
}
