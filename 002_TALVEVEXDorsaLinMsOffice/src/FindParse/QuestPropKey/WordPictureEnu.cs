/*
 * Declares WordPictureEnu, nine members from NotSupport at 0 to PictureStyleFlag at 8.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum WordPictureEnu
    {
        NotSupport = 0,
        PictureName,
        IsPictureExist,
        PicShpPropExtCx,
        PicShpPropExtCy,
        EmbeddedObjectAttr,
        IsPictureArtEffect,
        PictureCount,
        PictureStyleFlag
    }
}
