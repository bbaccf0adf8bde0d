namespace MathWorks.MATLAB.NET.ComponentData
{
  /// <summary>
  /// The component's state data, handed to the runtime when Nmds starts. The key, session
  /// and path members are left empty.
  /// </summary>
  internal static class MCRComponentState
  {
    public const string MCC_MdScale_name_data= "MdScale";
    public const string MCC_MdScale_root_data= "";
    public const string MCC_MdScale_public_data= "";
    public const string MCC_MdScale_session_data= "";
    public const string MCC_MdScale_matlabpath_data= "";
    public const string MCC_MdScale_classpath_data= "";
    public const string MCC_MdScale_libpath_data= "";
    public const string MCC_MdScale_mcr_application_options= "";
    public const string MCC_MdScale_mcr_runtime_options= "";
    public const string MCC_MdScale_mcr_pref_dir= "";
    public const string MCC_MdScale_set_warning_state= "";
  }
}
