using System;
using MathWorks.MATLAB.NET.Arrays;
using Xunit;

namespace MdScale.Tests
{
  public class NmdsTests
  {
    [Fact]
    public void StartsWaitsForFiguresAndDisposes()
    {
      Nmds nmds= new Nmds();
      nmds.WaitForFiguresToDie();
      nmds.Dispose();
      nmds.Dispose();
    }

    [Fact]
    public void StatsetSetsNamedFieldsWhateverTheirCase()
    {
      Nmds nmds= new Nmds();
      MWStructArray options= (MWStructArray)nmds.statset("display", "iter", "MAXITER", 7);
      Assert.Equal("iter", options["Display"].ToString());
      Assert.Equal(7, Scalar(options["MaxIter"]));
      Assert.True(options["TolFun"].IsEmpty);
      Assert.True(options["TolX"].IsEmpty);
      Assert.True(((MWStructArray)nmds.statset())["Display"].IsEmpty);
    }

    [Fact]
    public void StatsetMergesTwoStructuresThenPairs()
    {
      Nmds nmds= new Nmds();
      MWArray[] argsOut= null;
      nmds.statset(1, ref argsOut, new MWArray[] {nmds.statset("mdscale"), nmds.statset("MaxIter", 5), "tolx", 0.5});
      MWStructArray options= (MWStructArray)argsOut[0];
      Assert.Equal("off", options["Display"].ToString());
      Assert.Equal(5, Scalar(options["MaxIter"]));
      Assert.Equal(1e-4, Scalar(options["TolFun"]));
      Assert.Equal(0.5, Scalar(options["TolX"]));
    }

    [Fact]
    public void StatsetRefusesUnknownNamesMissingValuesAndSecondOutput()
    {
      Nmds nmds= new Nmds();
      Assert.Contains("unknown", Assert.Throws<ArgumentException>(() => nmds.statset("Tol", 1)).Message);
      Assert.Contains("no value", Assert.Throws<ArgumentException>(() => nmds.statset("TolX")).Message);
      Assert.Contains("at most 1", Assert.Throws<ArgumentException>(() => nmds.statset(2, "TolX", 1)).Message);
    }

    private static double Scalar(MWArray array)
    {
      return ((MWNumericArray)array).ToScalar();
    }
  }
}
