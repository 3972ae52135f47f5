// Stand-in: the provider manifest of the small EF6 provider for PostgreSQL (see NpgsqlServices).
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace EF6Npgsql
{
    internal sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only these seven kinds are mapped, so DbTypeOf, and StoreTypeName for an EDM type, throw
        /// KeyNotFoundException for any other kind such as Guid or Binary, which the Npgsql EF6
        /// provider does map.
        /// </summary>
        private static readonly Dictionary<PrimitiveTypeKind, KeyValuePair<string, DbType>> Types = new Dictionary<PrimitiveTypeKind, KeyValuePair<string, DbType>>
        {
            { PrimitiveTypeKind.Int64, new KeyValuePair<string, DbType>("bigint", DbType.Int64) },
            { PrimitiveTypeKind.Int32, new KeyValuePair<string, DbType>("integer", DbType.Int32) },
            { PrimitiveTypeKind.Decimal, new KeyValuePair<string, DbType>("numeric", DbType.Decimal) },
            { PrimitiveTypeKind.Double, new KeyValuePair<string, DbType>("double precision", DbType.Double) },
            { PrimitiveTypeKind.Boolean, new KeyValuePair<string, DbType>("boolean", DbType.Boolean) },
            { PrimitiveTypeKind.String, new KeyValuePair<string, DbType>("text", DbType.String) },
            { PrimitiveTypeKind.DateTime, new KeyValuePair<string, DbType>("timestamp", DbType.DateTime) },
        };

        public NpgsqlProviderManifest()
            : base(XmlReader.Create(typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("EF6Npgsql.ProviderManifest.xml")))
        {
        }

        internal static DbType DbTypeOf(TypeUsage type)
        {
            return Types[((PrimitiveType)type.EdmType).PrimitiveTypeKind].Value;
        }

        /// <summary>The store type's name, for a store type or for the EDM type that it stands for.</summary>
        internal static string StoreTypeName(TypeUsage type)
        {
            return type.EdmType.NamespaceName == "Edm" ? Types[((PrimitiveType)type.EdmType).PrimitiveTypeKind].Key : type.EdmType.Name;
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every request throws in this stub, while the Npgsql EF6 provider returns its store
            // schema definition and mapping.
            throw new ProviderIncompatibleException(informationType + " is not provided.");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = StoreTypeNameToEdmPrimitiveType[storeType.EdmType.Name];
            switch (edmType.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(edmType, Facet(storeType, PrecisionFacetName, 18), Facet(storeType, ScaleFacetName, 2));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            PrimitiveType storeType = StoreTypeNameToStorePrimitiveType[StoreTypeName(edmType)];
            if (storeType.PrimitiveTypeKind == PrimitiveTypeKind.Decimal)
            {
                return TypeUsage.CreateDecimalTypeUsage(storeType, Facet(edmType, PrecisionFacetName, 18), Facet(edmType, ScaleFacetName, 2));
            }
            return TypeUsage.CreateDefaultTypeUsage(storeType);
        }

        private static byte Facet(TypeUsage type, string name, byte unset)
        {
            Facet facet;
            return type.Facets.TryGetValue(name, false, out facet) && facet.Value is byte ? (byte)facet.Value : unset;
        }
    }
}
