using mvvm.ViewModels;
using Windows.UI.Xaml;
using Xunit;

namespace mvvm.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void OnlyNonEmptyTextShows()
        {
            var converter = new StringEmptyOrNullConverter();
            Assert.Equal(Visibility.Visible, converter.Convert("token", typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert("", typeof(Visibility), null, ""));
            Assert.Equal(Visibility.Collapsed, converter.Convert(42, typeof(Visibility), null, ""));
        }
    }
}
