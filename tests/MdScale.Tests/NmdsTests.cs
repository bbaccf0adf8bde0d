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
      // A second Dispose must not throw; the test passes only if both calls return.
      nmds.Dispose();
    }

    [Fact]
    public void StatsetSetsNamedFieldsWhateverTheirCase()
    {
      Nmds nmds= new Nmds();
      // Statset.Pairs matches names whatever their case and stores them under its own spellings,
      // so reads use "Display" and "MaxIter".
      MWStructArray options= (MWStructArray)nmds.statset("display", "iter", "MAXITER", 7);
      Assert.Equal("iter", options["Display"].ToString());
      Assert.Equal(7, Scalar(options["MaxIter"]));
      Assert.True(options["TolFun"].IsEmpty);
      Assert.True(options["TolX"].IsEmpty);
      // With no arguments statset returns the four fields all empty.
      Assert.True(((MWStructArray)nmds.statset())["Display"].IsEmpty);
    }

    [Fact]
    public void StatsetMergesTwoStructuresThenPairs()
    {
      Nmds nmds= new Nmds();
      MWArray[] argsOut= null;
      // The defaults structure comes first, the second structure overrides only its non-empty
      // MaxIter, and the "tolx" pair is applied last; TolFun keeps the default 1e-4.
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
      // statset yields one output, so asking for two fails in EvaluateFunction with "at most 1".
      Assert.Contains("at most 1", Assert.Throws<ArgumentException>(() => nmds.statset(2, "TolX", 1)).Message);
    }

    [Fact]
    public void MdscaleKeepsTheOrderOfSquaredPlaneDistances()
    {
      Nmds nmds= new Nmds();
      double[,] D= SquaredDistances();
      MWArray[] result= nmds.mdscale(2, new MWNumericArray(D), 2);
      double[,] Y= ((MWNumericArray)result[0]).ToArray();
      // The single-output call returns the first output of the same computation, which has no
      // random start, so Y matches exactly.
      Assert.Equal(Y, ((MWNumericArray)nmds.mdscale(new MWNumericArray(D), 2)).ToArray());
      Assert.True(Scalar(result[1]) < 1e-3);
      var distances= new System.Collections.Generic.List<(double, double)>();
      for (int i= 0; i < 6; i++)
        for (int j= i + 1; j < 6; j++)
          distances.Add((D[i, j], Math.Sqrt(Math.Pow(Y[i, 0] - Y[j, 0], 2) + Math.Pow(Y[i, 1] - Y[j, 1], 2))));
      // Sorting by dissimilarity then checks that plane distances never fall by more than 0.01:
      // nonmetric scaling keeps only the order.
      distances.Sort();
      for (int k= 1; k < distances.Count; k++)
        Assert.True(distances[k].Item2 > distances[k - 1].Item2 - 0.01);
    }

    [Fact]
    public void MdscaleTakesTheUpperTriangleRow()
    {
      Nmds nmds= new Nmds();
      // Six points give 6 * 5 / 2 = 15 pairs.
      double[,] D= SquaredDistances(), row= new double[1, 15];
      for (int i= 0, k= 0; i < 6; i++)
        for (int j= i + 1; j < 6; j++)
          row[0, k++]= D[i, j];
      MWArray[] argsOut= null;
      nmds.mdscale(3, ref argsOut, new MWArray[] {new MWNumericArray(row), 2});
      // The row lists the pairs in the order mdscale builds them, so the stress agrees to 12
      // places; the disparities come back as a 1-by-15 row.
      Assert.Equal(Scalar(nmds.mdscale(2, new MWNumericArray(D), 2)[1]), Scalar(argsOut[1]), 12);
      Assert.Equal(15, ((MWNumericArray)argsOut[2]).ToArray().GetLength(1));
    }

    [Fact]
    public void MdscaleTakesOptionsFromStatset()
    {
      Nmds nmds= new Nmds();
      MWNumericArray D= new MWNumericArray(SquaredDistances());
      // With MaxIter 1 the loop stops after one Guttman transform, so stress must exceed ten times
      // the default 200-iteration result.
      double once= Scalar(nmds.mdscale(2, D, 2, "options", nmds.statset("MaxIter", 1))[1]);
      Assert.True(once > 10 * Scalar(nmds.mdscale(2, D, 2)[1]));
    }

    [Fact]
    public void MdscaleRefusesBadInputsAndAFourthOutput()
    {
      Nmds nmds= new Nmds();
      MWNumericArray D= new MWNumericArray(SquaredDistances());
      Assert.Throws<ArgumentException>(() => nmds.mdscale());
      Assert.Throws<ArgumentException>(() => nmds.mdscale(D));
      Assert.Throws<ArgumentException>(() => nmds.mdscale(new MWNumericArray(new double[2, 3]), 1));
      // A 1-by-4 row gives n = round((1 + sqrt(33)) / 2) = 3, and 3 * 2 / 2 = 3 is not 4.
      Assert.Throws<ArgumentException>(() => nmds.mdscale(new MWNumericArray(new double[1, 4]), 1));
      Assert.Throws<ArgumentException>(() => nmds.mdscale(D, 0));
      // p must lie from 1 to n - 1 = 5.
      Assert.Throws<ArgumentException>(() => nmds.mdscale(D, 6));
      // After D and p only "Options" is accepted; MaxIter must come inside a statset structure.
      Assert.Contains("unknown", Assert.Throws<ArgumentException>(() => nmds.mdscale(D, 2, "MaxIter", 1)).Message);
      Assert.Contains("no value", Assert.Throws<ArgumentException>(() => nmds.mdscale(D, 2, "Options")).Message);
      Assert.Contains("at most 3", Assert.Throws<ArgumentException>(() => nmds.mdscale(4, D, 2)).Message);
    }

    /// <summary>
    /// The squared distances of six points in a plane: an order that a plane keeps, distances that it does not.
    /// </summary>
    private static double[,] SquaredDistances()
    {
      double[,] points= {{0, 0}, {1, 0.2}, {2.1, 1.4}, {0.3, 2}, {3, 3.1}, {1.2, 3.6}};
      double[,] D= new double[6, 6];
      for (int i= 0; i < 6; i++)
        for (int j= 0; j < 6; j++)
          D[i, j]= Math.Pow(points[i, 0] - points[j, 0], 2) + Math.Pow(points[i, 1] - points[j, 1], 2);
      return D;
    }

    private static double Scalar(MWArray array)
    {
      return ((MWNumericArray)array).ToScalar();
    }
  }
}
