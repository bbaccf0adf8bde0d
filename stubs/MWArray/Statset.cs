// Stand-in for the statset routine that the runtime would load from the component's archive:
// builds the options structure that mdscale reads.
using System;
using System.Collections.Generic;
using MathWorks.MATLAB.NET.Arrays;

namespace MathWorks.MATLAB.NET.Utility
{
  internal static class Statset
  {
    /// <summary>
    /// One structure with the fields Display, MaxIter, TolFun and TolX: all empty; mdscale's
    /// defaults for the input "mdscale"; else one or two structures merged, then name/value pairs.
    /// </summary>
    internal static MWArray[] Run(params MWArray[] argsIn)
    {
      if (argsIn.Length == 1 && argsIn[0] is MWCharArray && argsIn[0].ToString() == "mdscale")
        return Run("Display", "off", "MaxIter", 200, "TolFun", 1e-4, "TolX", 1e-4);
      MWStructArray options= new MWStructArray(fieldNames);
      int first= 0;
      for (; first < argsIn.Length && first < 2 && argsIn[first] is MWStructArray given; first++)
        foreach (string name in fieldNames)
          if (!given[name].IsEmpty)
            options[name]= given[name];
      foreach ((string name, MWArray value) in Pairs("statset", argsIn, first, fieldNames))
        options[name]= value;
      return new MWArray[] {options};
    }

    /// <summary>
    /// The name/value pairs of argsIn from first on, each name given as it stands in names,
    /// matched whatever its case.
    /// </summary>
    internal static IEnumerable<(string, MWArray)> Pairs(string routine, MWArray[] argsIn, int first, params string[] names)
    {
      for (int i= first; i < argsIn.Length; i+= 2)
      {
        string name= Array.Find(names, n => n.Equals(argsIn[i].ToString(), StringComparison.OrdinalIgnoreCase));
        if (name == null)
          throw new ArgumentException(routine + ": unknown option name '" + argsIn[i] + "'");
        if (i + 1 == argsIn.Length)
          throw new ArgumentException(routine + ": option '" + name + "' has no value");
        yield return (name, argsIn[i + 1]);
      }
    }

    private static readonly string[] fieldNames= {"Display", "MaxIter", "TolFun", "TolX"};
  }
}
