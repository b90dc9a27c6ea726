/*
 * Spark reuses the Hive file definition without changes.
 */
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

public class SparkFileDefinition : HiveFileDefinition
{

}
