// Stand-ins for the app store's billing and for the ad network. Nothing is sold or shown: a
// purchase or restore answers unpaid, unless a test's own call makes the store answer paid.
using System;

namespace Billing
{
	public static class Store
	{
		static bool paid;

		/// <summary>For tests only: makes later purchases and restores answer paid (or unpaid again).</summary>
		public static void AnswerPaidForTest(bool answer) => paid = answer;

		/// <summary>Asks the store to buy a product; true when it was paid for.</summary>
		public static bool Buy(string productId)
		{
			Console.WriteLine("store: buy " + productId + (paid ? ": paid" : ": unpaid"));
			return paid;
		}

		/// <summary>Asks the store for an earlier purchase; true when it was paid for.</summary>
		public static bool Restore(string productId)
		{
			Console.WriteLine("store: restore " + productId + (paid ? ": paid" : ": unpaid"));
			return paid;
		}
	}
}

namespace Ads
{
	public static class Interstitial
	{
		public static void Show() => Console.WriteLine("ad: interstitial");
	}
}
