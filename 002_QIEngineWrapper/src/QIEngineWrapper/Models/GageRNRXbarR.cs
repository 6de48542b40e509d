/*
 * Holds the input for the XbarR GageRNR method and the variance component rows of its result, each
 * row giving StandardDeviation, VariacePercentage and Variance as strings.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
  /// <summary>
  /// Same members as the nested input; GageRNRMode defaults to 0 and the lists stay null if unset.
  /// </summary>
  public class GageRNRXbarRInput {
    public int GageRNRMode { get; set; }

    public IList<string> Measures { get; set; }

    public IList<string> Operators { get; set; }

    public IList<string> Samples { get; set; }
  }

  public class GageRNRXbarROutputPartToPart {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }
  
  public class GageRNRXbarROutputRepeatability {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRXbarROutputReproducibility {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRXbarROutputTotalGageRNR {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRXbarROutputTotalVariation {
    public string StandardDeviation { get; set; }
    
    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }
}
