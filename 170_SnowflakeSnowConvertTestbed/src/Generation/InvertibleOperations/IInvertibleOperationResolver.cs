/*
 * Looks up the invertible operation for a function token.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal interface IInvertibleOperationResolver
{
    IInvertibleOperation Resolve(string fn);
}
