/*
 * Names three zip compression choices: None, Java and ICSharpLib.
 */
namespace NOAH3DataCollector
{
    internal enum ZipCompressionAssembly
    {
        /// <summary>
        /// Value 0, so an unset field of this type reads None.
        /// </summary>
        None,
        Java,
        ICSharpLib
    }
}
