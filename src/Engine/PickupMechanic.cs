/*
 * Moves a pickup item between two holders in whichever direction is possible. It goes from the
 * first to the second if the first holds a removable item and the second is empty and accepting;
 * otherwise the reverse is tried.
 */
namespace Game.Engine
{
    public class PickupMechanic
    {
        public void PickupMechanicInteract(IPickupComponent pickup1, IPickupComponent pickup2)
        {
            if (pickup1.HasPickupItemObject() && 
                pickup1.CanGetPickupItemObject() && 
                !pickup2.HasPickupItemObject() && 
                pickup2.CanPutPickupItemObject())
            {
                // The giver clears its item only after the receiver accepts it, so a refused put
                // leaves the item where it was.
                if (pickup2.PutPickupItemObject(pickup1.GetPickupItemObject()))
                {
                    pickup1.RemovedPickupItemObject();
                }
            }
            else if (pickup2.HasPickupItemObject() && 
                     pickup2.CanGetPickupItemObject() && 
                     !pickup1.HasPickupItemObject() && 
                     pickup1.CanPutPickupItemObject())
            {
                if (pickup1.PutPickupItemObject(pickup2.GetPickupItemObject()))
                {
                    pickup2.RemovedPickupItemObject();
                }
            }
        }
    }
}
