// Stand-in for the runtime that a component registers with: instead of loading the component's
// archive, it runs the routines written in C# beside it, found by their names.
using System;
using System.Collections.Generic;
using System.IO;
using MathWorks.MATLAB.NET.Arrays;

namespace MathWorks.MATLAB.NET.Utility
{
  /// <summary>
  /// Runs a component's routines by name.
  /// </summary>
  public class MWMCR
  {
    /// <summary>
    /// True: this runtime is ready once its assembly is loaded.
    /// </summary>
    public static bool MCRAppInitialized { get { return true; } }

    /// <summary>
    /// Registers a component. The archive path and stream are not read: the routines run in C#.
    /// </summary>
    public MWMCR(string name, string root, string publicData, string session, string matlabPath,
                 string classPath, string libPath, string applicationOptions, string runtimeOptions,
                 string prefDir, string warningState, string ctfPath, Stream embeddedCtf, bool isLibrary)
    {
    }

    /// <summary>
    /// Runs the named routine and returns its first output.
    /// </summary>
    public MWArray EvaluateFunction(string functionName, params MWArray[] argsIn)
    {
      return EvaluateFunction(1, functionName, argsIn)[0];
    }

    /// <summary>
    /// Runs the named routine and returns its first numArgsOut outputs.
    /// </summary>
    public MWArray[] EvaluateFunction(int numArgsOut, string functionName, params MWArray[] argsIn)
    {
      MWArray[] argsOut= routines[functionName](argsIn);
      if (numArgsOut > argsOut.Length)
        throw new ArgumentException(functionName + " gives at most " + argsOut.Length + " outputs, not " + numArgsOut);
      return argsOut[..numArgsOut];
    }

    /// <summary>
    /// Runs the named routine and sets argsOut to its first numArgsOut outputs.
    /// </summary>
    public void EvaluateFunction(string functionName, int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn)
    {
      argsOut= EvaluateFunction(numArgsOut, functionName, argsIn);
    }

    /// <summary>
    /// Returns at once: this runtime opens no figure windows.
    /// </summary>
    public void WaitForFiguresToDie()
    {
    }

    /// <summary>
    /// The routines by name, each computing all its outputs from its inputs.
    /// </summary>
    private static readonly Dictionary<string, Func<MWArray[], MWArray[]>> routines=
      new Dictionary<string, Func<MWArray[], MWArray[]>>
      {
        {"statset", Statset.Run},
        {"mdscale", Mdscale.Run},
      };
  }
}
