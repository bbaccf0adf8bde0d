// Plays the component's caller: scales the distances of four towns into two dimensions.
using System;
using MathWorks.MATLAB.NET.Arrays;
using MdScale;

Nmds nmds= new Nmds();
MWArray options= nmds.statset("Display", "final", "MaxIter", 100);
double[,] D= {{0, 3, 4, 5}, {3, 0, 5, 4}, {4, 5, 0, 3}, {5, 4, 3, 0}};
MWArray[] result= nmds.mdscale(2, new MWNumericArray(D), 2, "Options", options);
double[,] Y= ((MWNumericArray)result[0]).ToArray();
for (int i= 0; i < Y.GetLength(0); i++)
  Console.WriteLine("point " + (i + 1) + ": " + Y[i, 0].ToString("F3") + " " + Y[i, 1].ToString("F3"));
Console.WriteLine("stress: " + ((MWNumericArray)result[1]).ToScalar());
nmds.WaitForFiguresToDie();
nmds.Dispose();
