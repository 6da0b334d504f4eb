/*
 * Holds a program's stages in order; readings and settings refer to stages by their index.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class RunStageCollection : List<RunStage>
    {
    }
}
