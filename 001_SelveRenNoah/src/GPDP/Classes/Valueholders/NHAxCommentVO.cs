/*
 * Holds one comment string for serialization; it is set by the constructor and readable or
 * replaceable through comment.
 */
namespace SelveRen.Noah.GPDP.Classes.Valueholders
{
    [System.Serializable]
    public class NhaxCommentVO
    {
        string Comment;

        public NhaxCommentVO(string pComment)
        {
            this.comment = pComment;
        }

        public string comment { get => Comment; set => Comment = value; }
    }
}
