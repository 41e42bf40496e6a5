/*
 * Sets each item of a deserialized paper to point back at that paper. Until it runs, every item's
 * Owner is null.
 */
using SYNETOR.QB.DomainModel.Entity;

namespace SYNETOR.QB.DomainModel.BLL
{
    public static class PaperUtil
    {
        /// <summary>
        /// 试题记住所属的试卷（试卷由 JSON 读入，试题中没有这一项）
        /// </summary>
        public static void BindPaperSubItemOwner(Paper paper)
        {
            foreach (var item in paper.Items)
            {
                item.Owner = paper;
            }
        }
    }
}
