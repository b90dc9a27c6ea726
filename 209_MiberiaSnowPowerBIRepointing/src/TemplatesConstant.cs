// Written for this build: TemplatesConstant is in no file of the first commit; its caller,
// SfRepointingConnectorEmitter, indents the M code it writes by this many spaces (a rename record's
// entries stand at twice it, under the 4-space steps of its let block).
namespace Miberia.Snow.PowerBIRepointing;

public static class TemplatesConstant
{
    public const int SpaceCountForIndentationInTemplate = 4;
}
