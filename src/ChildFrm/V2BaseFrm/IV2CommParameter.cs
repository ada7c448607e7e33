/*
 * Contract for a callback that runs after parameters are modified successfully.
 */
namespace calvaLio.ChildFrm.V2BaseFrm
{
    interface IV2CommParameter
    {
        void ModifySuccessMethod();
    }
}
