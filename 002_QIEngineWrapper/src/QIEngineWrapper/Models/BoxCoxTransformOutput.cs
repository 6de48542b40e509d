/*
 * Describes a Box-Cox result: Contents adds the converted values, lambda, rounded lambda and loop
 * count, all as strings, to the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class BoxCoxTransformOutputContents
    {
        public IList<string> ConversionValues { get; set; }
        public string Lambda { get; set; }
        public string LoopCount { get; set; }
        public string RoundedLambda { get; set; }
    }
    public class BoxCoxTransformOutput : RootOutput
    {
        public BoxCoxTransformOutputContents Contents { get; set; }
    }
}
