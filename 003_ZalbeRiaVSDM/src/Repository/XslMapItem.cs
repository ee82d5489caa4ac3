namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Entry of definition of an xsl file to apply to a model during model (and diagram) load
    /// </summary>
    public class XslMapItem
    {
        /// <summary>
        /// Source version of the model to transform
        /// </summary>
        public string SourceVersion { get; set; }
        /// <summary>
        /// Is this item implying only diagram transformation?
        /// </summary>
        public bool IsDiagram { get; set; }
        /// <summary>
        /// Resources id where xsl are embedded
        /// </summary>
        public string ResId { get; set; }
    }
}
