/*
 * Supplies a DateTime through an interface rather than from a direct call.
 */
using System;

namespace Miberia.Snow.Assessment;
public interface IDateTimeProvider
{
    DateTime GetDateTime();
}
