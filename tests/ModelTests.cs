using System.Collections.Generic;
using Xunit;

namespace AGRIGRID.Tests {
  public class ModelTests {
    [Fact]
    public void SubMaskEvaluatesBracketsAndPrecedence() {
      List<SubMaskElem> elems = new List<SubMaskElem> { new SubMaskElem('A'), new SubMaskElem('B') };
      elems[0].Value = 2;
      elems[1].Value = 3;
      SubMask sm = new SubMask("Yield", "(A + B) * B ^ A - 1", elems);
      Assert.True(sm.Evaluate());
      Assert.Equal(44, sm.Result);
    }
  }
}
