namespace App
{
    /// <summary>
    /// Texts for XAML bindings: {Binding Source={x:Static local:LanguageOpt.Instance}, Path=[name]}.
    /// </summary>
    public class LanguageOpt
    {
        public static readonly LanguageOpt Instance = new LanguageOpt();

        public string this[string name]
        {
            get { return BitmapFactory.GetText(name); }
        }
    }
}
