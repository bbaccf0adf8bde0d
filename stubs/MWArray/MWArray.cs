// Stand-in for the runtime's array library: the array types that callers of Nmds build inputs
// from and read outputs with, and that the runtime stand-in's routines compute on.
using System.Collections.Generic;

namespace MathWorks.MATLAB.NET.Arrays
{
  /// <summary>
  /// An array handed to or returned by the runtime.
  /// </summary>
  public abstract class MWArray
  {
    /// <summary>
    /// Whether the array holds no elements.
    /// </summary>
    public virtual bool IsEmpty { get { return false; } }

    public static implicit operator MWArray(double value) { return new MWNumericArray(value); }

    public static implicit operator MWArray(string text) { return new MWCharArray(text); }
  }

  /// <summary>
  /// A real matrix of doubles.
  /// </summary>
  public class MWNumericArray : MWArray
  {
    public MWNumericArray() : this(new double[0, 0])
    {
    }

    public MWNumericArray(double value) : this(new double[,] {{value}})
    {
    }

    public MWNumericArray(double[,] values)
    {
      this.values= (double[,])values.Clone();
    }

    public override bool IsEmpty { get { return values.Length == 0; } }

    public double[,] ToArray()
    {
      return (double[,])values.Clone();
    }

    public double ToScalar()
    {
      return values[0, 0];
    }

    private readonly double[,] values;
  }

  /// <summary>
  /// Text.
  /// </summary>
  public class MWCharArray : MWArray
  {
    public MWCharArray(string text)
    {
      this.text= text;
    }

    public override bool IsEmpty { get { return text.Length == 0; } }

    public override string ToString()
    {
      return text;
    }

    private readonly string text;
  }

  /// <summary>
  /// A structure of named fields, each an MWArray; a new field starts empty.
  /// </summary>
  public class MWStructArray : MWArray
  {
    public MWStructArray(params string[] fieldNames)
    {
      foreach (string name in fieldNames)
        fields[name]= new MWNumericArray();
    }

    public MWArray this[string fieldName]
    {
      get { return fields[fieldName]; }
      set { fields[fieldName]= value; }
    }

    private readonly Dictionary<string, MWArray> fields= new Dictionary<string, MWArray>();
  }
}
