/*
 * Credits a purchase by product ID. After the bundle identifier and dot are removed, the first
 * keyword found among bomb, honey and retryck picks the counter, and the rest of the text is
 * parsed as the amount, so an ID ending in honey500 adds 500 honey. Tracking and the paying-user
 * flag run only when a keyword matches.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{
    public void buyItem(string productId)
    {
        string bundle = productId.Replace(Property.BundleIdentifier + ".", string.Empty);

        if (bundle.IndexOf("bomb") >=0 )
        {
            string num = bundle.Replace("bomb", string.Empty);
            buyBomb(num);

            Native.TrackPageView("/buy/" + productId);
            Data.SetPayUser();

            return;
        }

        if (bundle.IndexOf("honey") >= 0)
        {
            string num = bundle.Replace("honey", string.Empty);
            buyHoney(num);

            Native.TrackPageView("/buy/" + productId);
            Data.SetPayUser();
            return;
        }

        if (bundle.IndexOf("retryck") >= 0)
        {
            string num = bundle.Replace("retryck", string.Empty);
            buyRetryCoin(num);

            Native.TrackPageView("/buy/" + productId);
            Data.SetPayUser();
            return;
        }
    }

    public void buyBomb(string num)
    {
        // int.Parse throws on non-digit text, before tracking or the paying-user flag can run.
        int val = int.Parse(num);
        Data.AddBombCount(val);
    }

    public void buyHoney(string num)
    {
        int val = int.Parse(num);
        Data.AddHoneyCount(val);
    }

    public void buyRetryCoin(string num)
    {
        int val = int.Parse(num);
        Data.AddRetryTicketCount(val);
    }
}
