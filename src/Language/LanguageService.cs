/*
 * A process-wide single instance holds the current language, which starts as Chinese when the
 * class first builds that instance.
 */
namespace Language
{
    /// <summary>
    /// 当前语言
    /// </summary>
    public class LanguageService
    {
        public static readonly LanguageService Instance = new LanguageService();

        public LanguageInfo Language { get; set; }

        private LanguageService()
        {
            Language = LanguageInfo.Chinese;
        }
    }
}
