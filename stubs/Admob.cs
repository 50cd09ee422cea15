// Stand-in for the ad plug-in (admob.Admob): no ad service is reached; it prints what it would show.
using System;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool ready;

        public static Admob Instance() => instance ??= new Admob();

        // An interstitial is then ready.
        public void loadInterstitial() => ready = true;

        // Shows a ready interstitial and uses it up; nothing when none is ready.
        public void showInterstitial()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("ad: interstitial shown");
        }
    }
}
