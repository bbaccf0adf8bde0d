// Stand-in for the mdscale routine that the runtime would load from the component's archive:
// nonmetric multidimensional scaling, started from classical scaling and improved by Guttman
// transforms towards the monotone regression of the distances on the dissimilarities.
using System;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MathWorks.MATLAB.NET.Arrays;

namespace MathWorks.MATLAB.NET.Utility
{
  internal static class Mdscale
  {
    /// <summary>
    /// Y, the n points in p dimensions; Kruskal's stress-1 at Y; the disparities in D's form.
    /// Inputs: D, an n-by-n matrix or the row of its upper triangle; p; then "Options" pairs.
    /// </summary>
    internal static MWArray[] Run(params MWArray[] argsIn)
    {
      if (argsIn.Length < 2)
        throw new ArgumentException("mdscale: D and p are required");
      double[,] D= ((MWNumericArray)argsIn[0]).ToArray();
      bool isMatrix= D.GetLength(0) == D.GetLength(1) && D.GetLength(0) > 1;
      int m= D.GetLength(1);
      int n= isMatrix ? m : (int)Math.Round((1 + Math.Sqrt(1 + 8.0 * m)) / 2);
      if (!isMatrix && (D.GetLength(0) != 1 || n * (n - 1) / 2 != m))
        throw new ArgumentException("mdscale: D must be a square matrix or the row of its upper triangle");
      int p= (int)((MWNumericArray)argsIn[1]).ToScalar();
      if (p < 1 || p >= n)
        throw new ArgumentException("mdscale: p must be from 1 to " + (n - 1));
      MWStructArray options= (MWStructArray)Statset.Run("mdscale")[0];
      foreach (var (_, value) in Statset.Pairs("mdscale", argsIn, 2, "Options"))
        options= (MWStructArray)Statset.Run(options, value)[0];
      string display= options["Display"].ToString();
      double maxIter= ((MWNumericArray)options["MaxIter"]).ToScalar();
      double tolFun= ((MWNumericArray)options["TolFun"]).ToScalar();
      double tolX= ((MWNumericArray)options["TolX"]).ToScalar();

      // The pairs (i, j), i < j, in the order of D's upper-triangle row, with their dissimilarities.
      int pairs= n * (n - 1) / 2;
      int[] first= new int[pairs], second= new int[pairs];
      double[] dissimilarity= new double[pairs];
      for (int i= 0, k= 0; i < n; i++)
        for (int j= i + 1; j < n; j++, k++)
        {
          first[k]= i;
          second[k]= j;
          dissimilarity[k]= isMatrix ? D[i, j] : D[0, k];
        }
      int[] order= Enumerable.Range(0, pairs).OrderBy(k => dissimilarity[k]).ToArray();
      double size= Math.Sqrt(dissimilarity.Sum(delta => delta * delta));

      // Classical scaling: the p largest eigenpairs of -1/2 J D^2 J.
      Matrix<double> J= Matrix<double>.Build.DenseIdentity(n) - 1.0 / n;
      Matrix<double> squared= Matrix<double>.Build.Dense(n, n);
      for (int k= 0; k < pairs; k++)
        squared[first[k], second[k]]= squared[second[k], first[k]]= dissimilarity[k] * dissimilarity[k];
      var evd= (-0.5 * J * squared * J).Evd(Symmetricity.Symmetric);
      int[] largest= Enumerable.Range(0, n).OrderByDescending(c => evd.EigenValues[c].Real).Take(p).ToArray();
      double[,] Y= new double[n, p];
      for (int c= 0; c < p; c++)
        for (int i= 0; i < n; i++)
          Y[i, c]= evd.EigenVectors[i, largest[c]] * Math.Sqrt(Math.Max(evd.EigenValues[largest[c]].Real, 0));

      double[] distance= new double[pairs], disparity= new double[pairs];
      double stress= 0, lastStress= 0, step= 0, ySize= 0;
      for (int iteration= 0; ; iteration++)
      {
        for (int k= 0; k < pairs; k++)
          distance[k]= Math.Sqrt(Enumerable.Range(0, p).Sum(c => Math.Pow(Y[first[k], c] - Y[second[k], c], 2)));
        Monotone(distance, order, disparity);
        stress= Math.Sqrt(distance.Zip(disparity, (d, dHat) => (d - dHat) * (d - dHat)).Sum() / distance.Sum(d => d * d));
        bool done= iteration >= maxIter || iteration > 0 && (lastStress - stress < tolFun * lastStress || step < tolX * ySize);
        if (display == "iter" || display == "final" && done)
          Console.WriteLine(iteration + " " + stress);
        if (done)
          break;

        // Guttman transform towards the disparities, scaled to the size of D.
        double scale= size / Math.Sqrt(disparity.Sum(dHat => dHat * dHat));
        double[,] moved= new double[n, p];
        for (int k= 0; k < pairs; k++)
        {
          double ratio= distance[k] > 0 ? scale * disparity[k] / distance[k] / n : 0;
          for (int c= 0; c < p; c++)
          {
            double pull= ratio * (Y[first[k], c] - Y[second[k], c]);
            moved[first[k], c]+= pull;
            moved[second[k], c]-= pull;
          }
        }
        step= Math.Sqrt(moved.Cast<double>().Zip(Y.Cast<double>(), (y, yLast) => (y - yLast) * (y - yLast)).Sum());
        ySize= Math.Sqrt(moved.Cast<double>().Sum(y => y * y));
        Y= moved;
        lastStress= stress;
      }

      double[,] disparities= isMatrix ? new double[n, n] : new double[1, pairs];
      for (int k= 0; k < pairs; k++)
        if (isMatrix)
          disparities[first[k], second[k]]= disparities[second[k], first[k]]= disparity[k];
        else
          disparities[0, k]= disparity[k];
      return new MWArray[] {new MWNumericArray(Y), new MWNumericArray(stress), new MWNumericArray(disparities)};
    }

    /// <summary>
    /// Pool-adjacent-violators: the disparities, the monotone regression of the distances taken
    /// in the given order of the dissimilarities.
    /// </summary>
    private static void Monotone(double[] distance, int[] order, double[] disparity)
    {
      double[] sum= new double[order.Length];
      int[] count= new int[order.Length];
      int blocks= 0;
      foreach (int k in order)
      {
        sum[blocks]= distance[k];
        count[blocks++]= 1;
        while (blocks > 1 && sum[blocks - 2] / count[blocks - 2] > sum[blocks - 1] / count[blocks - 1])
        {
          sum[blocks - 2]+= sum[blocks - 1];
          count[blocks - 2]+= count[blocks - 1];
          blocks--;
        }
      }
      for (int b= 0, position= 0; b < blocks; b++)
        for (int c= 0; c < count[b]; c++)
          disparity[order[position++]]= sum[b] / count[b];
    }
  }
}
