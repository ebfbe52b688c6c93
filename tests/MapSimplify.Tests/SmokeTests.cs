using Xunit;
public class SmokeTests { [Fact] public void Form() { using (var f = new GeneralMap2.MainForm()) { Assert.Equal("MapSimplify", f.Text); } } }
