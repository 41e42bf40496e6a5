/*
 * Describes one file of the original-resources folder by id, path, file name with and without
 * extension, extension and length.
 */
namespace SYNETOR.QB.DomainModel.ViewModel
{
    /// <summary>
    /// 原始资源目录中的一个文件
    /// </summary>
    public class OriginalResource
    {
        public int Id { get; set; }
        public string Path { get; set; }
        public string Ext { get; set; }
        public string FileNameWithOutExt { get; set; }
        public string FileName { get; set; }
        public long Length { get; set; }
    }
}
