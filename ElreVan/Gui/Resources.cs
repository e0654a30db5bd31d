/*
 * Fixed texts and control names of the mail editor (EditMail): the picture filter, the warnings
 * and captions it shows, and the names by which it finds the controls of an attachment row.
 */
namespace ElreVan.Resources
{
    /// <summary>
    /// Texts of the mail editor's picture and format checks.
    /// </summary>
    public static class ColorResource
    {
        public static string CONST_PICTUREFILTER { get { return "Image Files|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All Files|*.*"; } }

        public static string CONST_HTMLWARNING { get { return "HTML tags are not allowed in a plain text mail. Remove them or choose Rich Text."; } }

        public static string CONST_TEXTFILEWARNING { get { return "The mail text is not HTML. Do you want to keep it as HTML?"; } }
    }

    /// <summary>
    /// Captions of the mail editor's messages and attachment controls.
    /// </summary>
    public static class AdminResource
    {
        public static string CAPTION_MAIL { get { return "Mail"; } }

        public static string CAPTION_EDITHTMLSTRING { get { return "Edit HTML"; } }

        public static string CAPTION_BROWSEFILE { get { return "Browse"; } }

        public static string CAPTION_ATTACHMENTTITLE { get { return "Attachment(s)"; } }
    }

    /// <summary>
    /// Names and separators the attachment rows are built and read back with: EditMail.Designer.cs
    /// finds the row controls by the literal names "radTextBox" and "lnklFileName", and the
    /// attachment list is joined and split on ';'.
    /// </summary>
    public static class CallbackResource
    {
        public static string TEXT_DELETELINK { get { return "Remove"; } }

        public static string CONST_TBFILENAME { get { return "radTextBox"; } }

        public static string CONST_TBFILELINKNAME { get { return "lnklFileName"; } }

        public static string CONST_FILEDELIMITER { get { return ";"; } }
    }
}
