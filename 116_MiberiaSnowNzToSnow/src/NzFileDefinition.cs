/*
 * A Netezza file definition that adds nothing to FileDefinition.
 */
using Miberia.Snow.Assessment;

namespace Miberia.Snow.NzToSnow
{
	public class NzFileDefinition : FileDefinition
	{
		
	}
}
