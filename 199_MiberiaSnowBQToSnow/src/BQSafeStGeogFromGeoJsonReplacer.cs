/*
 * Handles SAFE.ST_GEOGFROMGEOJSON through the shared GeoJSON base, supplying only its selection
 * key and the target TRY_TO_GEOGRAPHY.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSafeStGeogFromGeoJsonReplacer : BQStGeogFromGeoJsonBaseReplacer
{
    protected override object SelectionKey => "SAFE.ST_GEOGFROMGEOJSON";

    protected override string TargetFunctionName => "TRY_TO_GEOGRAPHY";
}
