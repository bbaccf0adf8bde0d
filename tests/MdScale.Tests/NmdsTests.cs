using MathWorks.MATLAB.NET.Arrays;
using MdScale;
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
  }
}
