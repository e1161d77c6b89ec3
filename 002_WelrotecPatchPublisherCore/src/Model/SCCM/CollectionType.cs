namespace Welrotec.PatchPublisher.Core.Model.SCCM
{
    /// <summary>
    /// ConfigMgr collection types (SMS_Collection.CollectionType). Constants rather than an enum:
    /// every caller holds the type as an int (AdminService's CMCollection.CollectionType, the
    /// "collection_type" number in the SVM JSON, comparisons with 1).
    /// </summary>
    public static class CollectionType
    {
        public const int Unknown = 0;
        public const int User = 1;
        public const int Device = 2;
    }
}
