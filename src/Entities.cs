using SqlKata;

// The migrations name their tables after these types.
namespace Data.Entities
{
    public class MaterialMasterDocumentTypeMapping;

    public class RMSupplierDocumentTypeMapping;

    public class MaterialSupplierDocumentTypeMapping;

    public class IcdbGradeDocTypeMapping;

    public class FGFG2MarketDocumentTypeMapping;

    public class FGMarketDocumentTypeMapping;

    public class RMDocumentTypeMapping;
}

namespace Data.Entities.Settings
{
    public class SampleTypeSetting
    {
        /// <summary>Reads each setting's Id and SampleTypeId.</summary>
        public static Query ReadQuery => new Query(nameof(SampleTypeSetting)).Select("Id", "SampleTypeId");
    }
}
