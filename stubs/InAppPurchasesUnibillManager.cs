// Stand-in for the store bridge (billing is not rebuilt): it answers unpaid, so no purchase is ever
// pending.
using UnityEngine;

public class InAppPurchasesUnibillManager : MonoBehaviour
{
    public void onGoogleReceiptVerificatinComplete()
    {
        Debug.Log("Receipt verification complete: no purchase is pending");
    }
}
