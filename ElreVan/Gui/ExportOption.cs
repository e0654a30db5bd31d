/*
 * The file formats the report screen exports to. One type serves both the report control and
 * ExportReport.
 */
namespace ElreVan.Utilities
{
    public enum ExportOption
    {
        PDF,
        HTML,
        CSV,
        EXCEL
    }
}
