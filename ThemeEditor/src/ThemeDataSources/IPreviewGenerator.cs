using System.IO;
using ThemeDataModel;

namespace ThemeDataSources
{
   /// <summary>
   /// Renders the preview image of a theme
   /// </summary>
   public interface IPreviewGenerator
   {
      /// <summary>
      /// Tells whether a preview of the theme can be rendered now
      /// </summary>
      bool CanGeneratePreview(Theme theme, IDataSource dataSource);

      /// <summary>
      /// Writes the preview image of the theme to the stream
      /// </summary>
      /// <param name="bigImagesize">true for the large preview, false for the small one</param>
      void GeneratePreview(Theme theme, IDataSource dataSource, Stream stream, bool bigImagesize);
   }
}
