using FlexUnitTool;

namespace FlexUnitTool
{
    /// <summary>
    /// External IO Block
    /// </summary>
    public class ExternalIOBN : Block
    {
        /// <summary>
        /// Block Kind
        /// </summary>
        public enum BlockKind
        {
            /// <summary>
            /// Input Terminal
            /// </summary>
            In,

            /// <summary>
            /// Output Terminal
            /// </summary>
            Out,

            /// <summary>
            /// Output Block Differential Terminal
            /// </summary>
            OutDif,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="blockKind">Block Kind(BlockKind)</param>
        public ExternalIOBN(BlockKind blockKind)
        {
            switch (blockKind)
            {
                case BlockKind.In:
                    IdName = "External Input Block Output Terminal";
                    break;
                case BlockKind.Out:
                    IdName = "External Output Block(DC Output) Input Terminal";
                    break;
                case BlockKind.OutDif:
                    IdName = "External Output Block(Differential Output) Input Terminal";
                    break;
                default:
                    break;
            }
        }
    }
}
