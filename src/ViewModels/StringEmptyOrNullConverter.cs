/*
 * Maps a bound value to XAML Visibility: a non-empty string shows the element, while null, an
 * empty string or any non-string value collapses it.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace mvvm.ViewModels
{
    public class StringEmptyOrNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
