/*
 * Names three spatial types, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
		public enum SpatialTypes
		{
			SDO_Geometry = 1082,
			SDO_Topo_Geometry = 1084,
			SDO_GeoRaster = 1083
		}
}
