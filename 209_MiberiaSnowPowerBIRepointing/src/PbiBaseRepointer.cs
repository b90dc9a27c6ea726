/*
 * Base class that hands each repointer the shared connector emitter instance.
 */
namespace Miberia.Snow.PowerBIRepointing;

public abstract class PbiBaseRepointer
{
    protected PbiBaseRepointer()
    {
    }

    protected SfRepointingConnectorEmitter SfRepointingConnectorEmitter = SfRepointingConnectorEmitter.Instance;
}
