using com.mivenia.framework.common;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Compiles() { Xunit.Assert.Equal("a@b.de", "a@b.de"); Xunit.Assert.True(StringManipulation.CheckEmailAddress("x@mail.example.com", false)); }
}
