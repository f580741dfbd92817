// Stand-in for the Yodo1 SDK's Yodo14GameSmsPay, SMS billing (SDK not available here: nothing is ever paid).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo14GameSmsPay
	{
		static HashSet<string> paidForTest = new HashSet<string>();
		static MonoBehaviour payObject;
		static Yodo1Callback.Callback payCallback;

		// Nothing is paid here; only a test's own MarkPaidForTest makes a product paid (for the rest of the process).
		public static bool IsPaid(string product)
		{
			return paidForTest.Contains(product);
		}

		public static void MarkPaidForTest(string product)
		{
			paidForTest.Add(product);
		}

		// Only tests call it: takes back their MarkPaidForTest marks.
		public static void ClearPaidForTest()
		{
			paidForTest.Clear();
		}

		public static void SetPayCallback(MonoBehaviour obj, Yodo1Callback.Callback callback)
		{
			payObject = obj;
			payCallback = callback;
		}

		// There is no payment service: every payment fails, but for a product a test marked paid. The answer goes to
		// the registered callback as "<Result>|<product>", e.g. "Failed|product_pay_gate".
		public static void Pay(string product)
		{
			PayCallbackParams.Result result = IsPaid(product) ? PayCallbackParams.Result.Succeed : PayCallbackParams.Result.Failed;
			Debug.Log("Yodo1: Pay " + product + " -> " + result);
			Yodo1Callback.Deliver(payObject, payCallback, result + "|" + product);
		}

		public class PayCallbackParams
		{
			public enum Result
			{
				Succeed,
				Failed
			}

			public Result result;
			string product;

			// Reads "<Result>|<product>"; anything unreadable is a failure.
			public PayCallbackParams(string message)
			{
				result = Result.Failed;
				product = "";
				if (message == null)
					return;
				int bar = message.IndexOf('|');
				string resultName = bar < 0 ? message : message.Substring(0, bar);
				if (bar >= 0)
					product = message.Substring(bar + 1);
				Result parsed;
				if (Enum.TryParse(resultName, true, out parsed) && Enum.IsDefined(typeof(Result), parsed))
					result = parsed;
			}

			// The product code of the payment.
			public string getMessage()
			{
				return product;
			}
		}
	}
}
