using System;
using System.Reflection;
using System.IO;
using MathWorks.MATLAB.NET.Arrays;
using MathWorks.MATLAB.NET.Utility;
using MathWorks.MATLAB.NET.ComponentData;

namespace MdScale
{
  /// <summary>
  /// The Nmds class provides a CLS compliant Interface to the MATLAB
  /// functions mdscale and statset.
  /// </summary>
  /// <remarks>
  /// @Version 0.0.0
  /// </remarks>
  public class Nmds : IDisposable
  {
    #region Constructors

    /// <summary internal= "true">
    /// The static constructor instantiates and initializes the MATLAB Compiler Runtime
    /// instance.
    /// </summary>
    static Nmds()
    {
      // The runtime must already be set up at application level before a component can register
      // with it; otherwise no instance can be created.
      if (MWMCR.MCRAppInitialized)
      {
        Assembly assembly= System.Reflection.Assembly.GetExecutingAssembly();
        
        string ctfFilePath= assembly.Location;
        
        // Cuts the assembly's file name off its path, leaving the containing folder, which is
        // passed to the runtime as the archive location. Cuts at the platform's directory separator.
        int lastDelimiter= ctfFilePath.LastIndexOf(Path.DirectorySeparatorChar);
        
        ctfFilePath= ctfFilePath.Remove(lastDelimiter, (ctfFilePath.Length - lastDelimiter));
        
        string ctfFileName = MCRComponentState.MCC_MdScale_name_data + ".ctf";
        
        Stream embeddedCtfStream = null;
        
        String[] resourceStrings = assembly.GetManifestResourceNames();
        
        foreach (String name in resourceStrings)
        {
          // Manifest names carry a namespace prefix, so a substring test is used instead of
          // equality; the first match wins, and with no match the stream stays null.
          if (name.Contains(ctfFileName))
          {
            embeddedCtfStream = assembly.GetManifestResourceStream(name);
            break;
          }
        }
        // Runs once per AppDomain, before first use of any member, so every instance shares this
        // one runtime. Any exception here surfaces as TypeInitializationException, and the type
        // stays unusable for the rest of the AppDomain.
        mcr = new MWMCR(MCRComponentState.MCC_MdScale_name_data,
                        MCRComponentState.MCC_MdScale_root_data,
                        MCRComponentState.MCC_MdScale_public_data,
                        MCRComponentState.MCC_MdScale_session_data,
                        MCRComponentState.MCC_MdScale_matlabpath_data,
                        MCRComponentState.MCC_MdScale_classpath_data,
                        MCRComponentState.MCC_MdScale_libpath_data,
                        MCRComponentState.MCC_MdScale_mcr_application_options,
                        MCRComponentState.MCC_MdScale_mcr_runtime_options,
                        MCRComponentState.MCC_MdScale_mcr_pref_dir,
                        MCRComponentState.MCC_MdScale_set_warning_state,
                        ctfFilePath, embeddedCtfStream, true);
      }
      else
      {
        // Raised inside the static constructor, so callers see it wrapped in
        // TypeInitializationException rather than as ApplicationException.
        throw new System.ApplicationException("MWArray assembly could not be initialized");
      }
    }
    

    /// <summary>
    /// Constructs a new instance of the Nmds class.
    /// </summary>
    public Nmds()
    {
    }

    #endregion Constructors

    #region Finalize

    /// <summary internal= "true">
    /// Class destructor called by the CLR garbage collector.
    /// </summary>
    ~Nmds()
    {
      // Called from the finalizer with false, so managed objects must not be touched here; they
      // may already have been collected.
      Dispose(false);
    }

    #endregion Finalize

    #region Dispose

    /// <summary>
    /// Frees the native resources associated with this object
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Once Dispose has run, the finalizer has nothing further to do, so it is skipped.
      GC.SuppressFinalize(this);
    }

    /// <summary internal= "true">
    /// Internal dispose function
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // The flag makes repeated Dispose calls no-ops. Only the flag is changed here; the shared
      // static runtime in mcr is never released by an instance.
      if (!disposed)
      {
        disposed= true;

      }
    }
    #endregion Dispose

    #region Methods

    /// <summary>
    /// Provides a single output, 0-input MWArrayinterface to the mdscale MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output argument.</returns>
    ///
    public MWArray mdscale()
    {
      // An empty input array is passed explicitly so the zero-input overload is chosen, rather
      // than an ambiguous params call.
      return mcr.EvaluateFunction("mdscale", new MWArray[]{});
    }


    /// <summary>
    /// Provides a single output, 1-input MWArrayinterface to the mdscale MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output argument.</returns>
    ///
    /// <param name = "D">Input argument #1</param>
    /// 
    public MWArray mdscale(MWArray D)
    {
      return mcr.EvaluateFunction("mdscale", D);
    }


    /// <summary>
    /// Provides a single output, 2-input MWArrayinterface to the mdscale MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output argument.</returns>
    ///
    /// <param name = "D">Input argument #1</param>
    /// <param name = "p">Input argument #2</param>
    /// 
    public MWArray mdscale(MWArray D, MWArray p)
    {
      return mcr.EvaluateFunction("mdscale", D, p);
    }


    /// <summary>
    /// Provides the standard 2-input MWArray interface with a variable number of
    /// additional inputs to the mdscale MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first output argument returned</remarks>
    /// <returns>An MWArray containing the first output argument.</returns>
    /// 
    /// <param name="D">Input argument #1</param>
    /// <param name="p">Input argument #2</param>
    /// <param name="varargin">Variable number of input arguments</param>
    /// 
    public MWArray mdscale(MWArray D, MWArray p, params MWArray[] varargin)
    {
      // Places D and p ahead of the extra arguments so the positional order matches the routine's
      // signature. For example, D, p plus two extras give a four-element array with D at index 0
      // and the extras at 2 and 3.
      MWArray[] args= {D, p};
      // A call with no extras still builds a two-element array, so this overload then behaves like
      // the two-input one.
      MWArray[] allArgs= new MWArray[args.Length + varargin.Length];
      args.CopyTo(allArgs, 0);
      varargin.CopyTo(allArgs, args.Length);
      return mcr.EvaluateFunction("mdscale", allArgs);
    }


    /// <summary>
    /// Provides the standard 0-input MWArray interface to the mdscale MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// 
    public MWArray[] mdscale(int numArgsOut)
    {
      return mcr.EvaluateFunction(numArgsOut, "mdscale", new MWArray[]{});
    }


    /// <summary>
    /// Provides the standard 1-input MWArray interface to the mdscale MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// <param name="D">Input argument #1</param>
    /// 
    public MWArray[] mdscale(int numArgsOut, MWArray D)
    {
      return mcr.EvaluateFunction(numArgsOut, "mdscale", D);
    }


    /// <summary>
    /// Provides the standard 2-input MWArray interface to the mdscale MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// <param name="D">Input argument #1</param>
    /// <param name="p">Input argument #2</param>
    /// 
    public MWArray[] mdscale(int numArgsOut, MWArray D, MWArray p)
    {
      return mcr.EvaluateFunction(numArgsOut, "mdscale", D, p);
    }


    /// <summary>
    /// Provides the standard 2-input MWArray interface with a variable number of
    /// additional inputs to the mdscale MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// <param name="D">Input argument #1</param>
    /// <param name="p">Input argument #2</param>
    /// <param name="varargin">Variable number of input arguments</param>
    /// 
    public MWArray[] mdscale(int numArgsOut, MWArray D, MWArray p, params MWArray[] varargin)
    {
      // Same positional merge as the single-output overload; numArgsOut only sets how many results
      // come back, not the input order.
      MWArray[] args= {D, p};
      MWArray[] allArgs= new MWArray[args.Length + varargin.Length];
      args.CopyTo(allArgs, 0);
      varargin.CopyTo(allArgs, args.Length);
      return mcr.EvaluateFunction(numArgsOut, "mdscale", allArgs);
    }


    /// <summary>
    /// Provides an interface to the mdscale MATLAB function in which the input
    /// and output arguments are passed as arrays of MWArrays.
    /// </summary>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="argsOut">Array of MWArray output arguments.</param>
    /// <param name="argsIn">Array of MWArray input arguments.</param>
    /// 
    public void mdscale(int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn)
    {
      // argsOut is passed by reference, so the runtime may replace the caller's array rather than
      // fill the one passed in.
      mcr.EvaluateFunction("mdscale", numArgsOut, ref argsOut, argsIn);
    }


    /// <summary>
    /// Provides a single output, 0-input MWArray interface to the statset MATLAB function.
    /// </summary>
    /// <returns>An MWArray containing the first output argument.</returns>
    /// 
    public MWArray statset()
    {
      return mcr.EvaluateFunction("statset", new MWArray[]{});
    }


    /// <summary>
    /// Provides a single output MWArray interface with a variable number of inputs
    /// to the statset MATLAB function.
    /// </summary>
    /// 
    /// <returns>An MWArray containing the first output argument.</returns>
    /// <param name="varargin">Variable number of input arguments</param>
    /// 
    public MWArray statset(params MWArray[] varargin)
    {
      // varargin goes through as-is; an empty array from a call with no arguments gives the same
      // call as the zero-input overload.
      return mcr.EvaluateFunction("statset", varargin);
    }


    /// <summary>
    /// Provides the standard 0-input MWArray interface to the statset MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// 
    public MWArray[] statset(int numArgsOut)
    {
      return mcr.EvaluateFunction(numArgsOut, "statset", new MWArray[]{});
    }


    /// <summary>
    /// Provides the standard MWArray interface with a variable number of inputs
    /// to the statset MATLAB function.
    /// </summary>
    /// 
    /// <remarks>Only the first argsOut number of output arguments returned</remarks>
    /// <returns>An MWArray array containing the first argsOut output arguments.</returns>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return</param>
    /// <param name="varargin">Variable number of input arguments</param>
    /// 
    public MWArray[] statset(int numArgsOut, params MWArray[] varargin)
    {
      return mcr.EvaluateFunction(numArgsOut, "statset", varargin);
    }


    /// <summary>
    /// Provides an interface to the statset MATLAB function in which the input
    /// and output arguments are passed as arrays of MWArrays.
    /// </summary>
    /// 
    /// <param name="numArgsOut">The number of output arguments to return.</param>
    /// <param name="argsOut">Array of MWArray output arguments.</param>
    /// <param name="argsIn">Array of MWArray input arguments.</param>
    /// 
    public void statset(int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn)
    {
      mcr.EvaluateFunction("statset", numArgsOut, ref argsOut, argsIn);
    }


    /// <summary>
    /// Waits until all the figure windows associated with this component
    /// have been closed.
    /// </summary>
    ///
    public void WaitForFiguresToDie()
    {
      // Blocks the calling thread until every figure window opened through the shared runtime is
      // closed, so calling it on a UI thread freezes that thread until then.
      mcr.WaitForFiguresToDie();
    }



    #endregion Methods
    #region Class Members

    /// <summary>
    /// Static, so all instances and both routines share one runtime, set only by the static
    /// constructor.
    /// </summary>
    private static MWMCR mcr= null;

    /// <summary>
    /// Per instance; it tracks only this object's Dispose state, not the shared runtime's.
    /// </summary>
    private bool disposed= false;

    #endregion Class Members
  }
}
