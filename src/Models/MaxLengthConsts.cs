namespace PellaRa.BridaRa.View.Models
{
    /// <summary>
    /// Maximum input lengths in characters for the text fields listed.
    /// </summary>
    public static class MaxLengthConsts
    {
        /// <summary>
        /// 实验名称的长度
        /// </summary>
        public static readonly int ExperimentName = 50;

		/// <summary>
        /// 用户名的长度
        /// </summary>
        public static readonly int UserName = 30;

        /// <summary>
        /// 实验注释的长度
        /// </summary>
        public static readonly int ExperimentComment = 500;

        /// <summary>
        /// Target名称长度
        /// </summary>
        public static readonly int TargetName = 25;

        /// <summary>
        /// TubeName
        /// </summary>
        public static readonly int TubeName = 25;

        /// <summary>
        /// Assay名称长度
        /// </summary>
        public static readonly int AssayName = 25;

        /// <summary>
        /// Channel名称长度
        /// </summary>
        public static readonly int DyeName = 10;

        /// <summary>
        /// SampleId4g
        /// </summary>
        public static readonly int SampleId = 30;

        /// <summary>
        /// 默认列名称的长度
        /// </summary>
        public static readonly int Default = 20;

        /// <summary>
        /// Sample column name length.
        /// </summary>
        public static readonly int Sample = 20;


        /// <summary>
        /// 研究名称的最大长度
        /// </summary>
        public static readonly int StudyName= 50;

        /// <summary>
        /// 研究注释的最大的长度
        /// </summary>
        public static readonly int StudyComment = 200 ;
    }

}
