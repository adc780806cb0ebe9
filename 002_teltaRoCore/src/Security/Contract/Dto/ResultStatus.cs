/*
 * An outcome status whose default value, zero, is OK; Failed is one.
 */
namespace teltaRo.Core.Security.Contract.Dto
{
    public enum ResultStatus
    {
        OK = 0,
        Failed
    }
}
