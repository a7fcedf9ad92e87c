/*
 * Decides whether the installation is activated. ValidateKey builds an identity string from the
 * GetIdentityPart helpers and rejects it when it matches stored values. It then reads and decodes
 * a key from the first row of a SQLite query. When AppSettings.VerifyOnStart is set,
 * VerifyKeySegments checks that key through a reflectively invoked method and reports the outcome
 * through a ref flag. ValidateKey writes flags into AppSettings.Store according to that outcome,
 * then checks a second, normalized identity before handing off to ValidateRegistration. Both
 * methods catch their own exceptions instead of letting them escape.
 */
using App;
using System;
using System.Windows;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Data;
using System.Data.SQLite;
using Microsoft.VisualBasic;
using ICSharpCode.SharpZipLib.Zip;

namespace App
{
	internal partial class ActivationChecker
	{
		/// <summary>
		/// Returns false as soon as an identity matches an embedded value, and true without any key
		/// check when VerifyOnStart is off. Otherwise it returns ValidateRegistration's answer when
		/// the final identity test passes. In every other case, including any exception, it returns
		/// DefaultFlag(). The two parameters are not read by the code below.
		/// </summary>
		public bool ValidateKey(string registrationName, string registrationKey)
		{
			// Holds the return value for the paths that fall through the whole try block and for
			// the catch block.
			bool fallback = DefaultFlag();
			bool result;
			try
			{
				string partOne = GetIdentityPartC();
				string partTwo = StaticHolder24.Call(GetIdentityPartA(), GetIdentityPartB());
				string partThree = GetIdentityPartD();
				string partFour = InstanceHolder066.Call(GetIdentityPartE(), GetIdentityPartC(), AppSettings.IdentitySuffix);
				// The four parts are joined in the order two, one, three, four, so part two leads
				// the identity.
				string identity = ServiceHolder126.Call(partTwo, partOne, partThree, partFour);
				// Matching embedded string 9908 rejects before the database is touched. The same
				// value is tested again later against the second identity.
				bool flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(9908));
				if (flag)
				{
					result = false;
					return result;
				}
				string query = EmbeddedStrings.ReadEmbeddedString(1587);
				System.Data.DataSet dataSet = SqliteHelper.QueryDataSet(query);
				// Index 0 is passed twice, which selects the first table of the data set and then
				// its first row. An empty result makes this throw, and the catch then returns
				// DefaultFlag().
				System.Data.DataRow row = Holder0722.Invoke(SharedHolder104.Invoke(SharedHolder062.Invoke(SharedHolder107.Invoke(dataSet), 0)), 0);
				// The stored key comes from one named column of that row and passes through
				// DecodeStoredKey before anything else uses it.
				string storedKey = DecodeStoredKey(Holder0622.Invoke(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(5715))));
				// These five Store entries are set to true on every run that reaches this point,
				// before VerifyOnStart is consulted.
				ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4377), true);
				ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4458), true);
				ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4568), true);
				ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4678), true);
				ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4788), true);
				bool rejected;
				// With verification off, the stored key is decoded but never checked, and the
				// method returns true right after the writes above.
				if (AppSettings.VerifyOnStart)
				{
					rejected = false;
					string identityPartC = GetIdentityPartC();
					GetIdentityPartB();
					string identityPartD = GetIdentityPartD();
					// VerifyKeySegments always assigns rejected, whether the key is empty,
					// mismatched, malformed or accepted, so the false set on the previous lines is
					// only a starting value.
					this.VerifyKeySegments(storedKey, ref rejected);
					// Compares rejected against FailureFlag() instead of a literal, so which
					// branch runs depends on what FailureFlag returns.
					if (rejected == FailureFlag())
					{
						// This branch writes FailureFlag() to the first eleven keys and
						// DefaultFlag() to the rest. The else branch writes the same keys with the
						// two values swapped.
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4422), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4431), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4440), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4449), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4458), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4469), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4480), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4491), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4502), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4513), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4524), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4535), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4546), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4557), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4568), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4579), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4590), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4601), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4612), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4623), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4634), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4645), DefaultFlag());
					}
					else
					{
						// Mirror of the branch above. It also writes key 4711, which the first
						// branch leaves untouched.
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4422), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4431), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4440), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4449), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4458), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4469), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4480), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4491), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4502), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4513), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4524), DefaultFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4535), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4546), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4557), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4568), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4579), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4590), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4711), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4601), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4612), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4623), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4634), FailureFlag());
						ServiceHolder127.Invoke(AppSettings.Store, EmbeddedStrings.ReadEmbeddedString(4645), FailureFlag());
					}
				}
				else
				{
					// Reached only when AppSettings.VerifyOnStart is false.
					result = true;
					return result;
				}
				// The second identity is assembled from a different mix of parts than the first
				// and then passed through NormalizeIdentity, so these comparisons see a different
				// string.
				partOne = GetIdentityPartA();
				partTwo = StaticHolder24.Call(GetIdentityPartB(), GetIdentityPartB());
				partThree = GetIdentityPartC();
				partFour = InstanceHolder066.Call(GetIdentityPartB(), GetIdentityPartE(), AppSettings.IdentitySuffix);
				identity = NormalizeIdentity(ServiceHolder126.Call(partTwo, partOne, partThree, partFour));
				// Each of the six embedded values tested below rejects on its own. The order of
				// these tests does not affect the result.
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(9908));
				if (flag)
				{
					result = false;
					return result;
				}
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(9229));
				if (flag)
				{
					result = false;
					return result;
				}
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(9975));
				if (flag)
				{
					result = false;
					return result;
				}
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(10042));
				if (flag)
				{
					result = false;
					return result;
				}
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(10109));
				if (flag)
				{
					result = false;
					return result;
				}
				flag = Holder039.Equals(identity, EmbeddedStrings.ReadEmbeddedString(10176));
				if (flag)
				{
					result = false;
					return result;
				}
				// A positive check here is the only route to ValidateRegistration. If it is
				// negative, control falls out of the try block and returns DefaultFlag().
				flag = InstanceHolder068.Call(identity, EmbeddedStrings.ReadEmbeddedString(10243));
				if (flag)
				{
					result = ValidateRegistration();
					return result;
				}
			}
			catch (Exception ex)
			{
				// Resets the result so a partly completed run still returns DefaultFlag().
				// LogError records the exception.
				fallback = DefaultFlag();
				LogError(ex);
			}
			result = fallback;
			return result;
		}

		/// <summary>
		/// Sets rejected and raises exactly one of OnKeyAccepted or OnKeyRejected for each call. It
		/// never throws, because every failure is turned into a rejection.
		/// </summary>
		private void VerifyKeySegments(string storedKey, ref bool rejected)
		{
			try
			{
				// An empty stored key is rejected before splitting, so the split below always
				// receives non-empty text.
				bool flag = Holder039.Equals(storedKey, "");
				if (flag)
				{
					rejected = true;
					OnKeyRejected();
				}
				else
				{
					string key = storedKey;
					char[] separator = new char[]
					{
						'-'
					};
					// The code indexes segments 0 to 3 without checking the count. A key with
					// fewer than four dash-separated groups throws, and the catch block treats
					// that as a rejection.
					string[] segments = StaticHolder128.Invoke(key, separator);
					// Each group contributes the piece selected with arguments (4, 1), and those
					// four pieces are joined in group order.
					string checkChars = ServiceHolder126.Call(SharedHolder052.Invoke(segments[0], 4, 1), SharedHolder052.Invoke(segments[1], 4, 1), SharedHolder052.Invoke(segments[2], 4, 1), SharedHolder052.Invoke(segments[3], 4, 1));
					// Each group also contributes the piece selected with arguments (0, 4). The
					// result is the value that the computed response must equal.
					string keyBody = ServiceHolder126.Call(SharedHolder052.Invoke(segments[0], 0, 4), SharedHolder052.Invoke(segments[1], 0, 4), SharedHolder052.Invoke(segments[2], 0, 4), SharedHolder052.Invoke(segments[3], 0, 4));
					// The method name and type name come from embedded strings, and the call takes
					// checkChars, keyBody and AppSettings.ProductId as three string arguments.
					ReflectionInvoker invoker = new ReflectionInvoker();
					string productId = AppSettings.ProductId;
					object[] arguments = new object[]
					{
						checkChars,
						keyBody,
						productId
					};
					Type[] argumentTypes = new Type[]
					{
						SingletonHolder100.Call(typeof(string).TypeHandle),
						SingletonHolder100.Call(typeof(string).TypeHandle),
						SingletonHolder100.Call(typeof(string).TypeHandle)
					};
					// Each argument gets one slot kind, so this array must stay the same length as
					// arguments and argumentTypes.
					SlotKind[] slotKinds = new SlotKind[]
					{
						SlotKind.First,
						SlotKind.First,
						SlotKind.First
					};
					// IntPtr is passed as the expected return type, and Holder0622 turns the
					// returned value into text.
					string response = Holder0622.Invoke(invoker.InvokeMethod(EmbeddedStrings.ReadEmbeddedString(10716), EmbeddedStrings.ReadEmbeddedString(10743), arguments, SingletonHolder100.Call(typeof(IntPtr).TypeHandle), argumentTypes, slotKinds));
					// After SharedHolder031 runs on the response, the piece selected with
					// arguments (8, 16) becomes the expected value.
					string expected = SharedHolder052.Invoke(SharedHolder031.Invoke(response), 8, 16);
					// The key is accepted only when that piece equals keyBody. The check
					// characters feed the invoked method but are not compared directly.
					bool flag2 = Holder039.Equals(expected, keyBody);
					if (flag2)
					{
						rejected = false;
						this.OnKeyAccepted();
					}
					else
					{
						rejected = true;
						this.OnKeyRejected();
					}
				}
			}
			catch
			{
				// Any exception, from a short key, the reflective call or the conversions, ends
				// here as a rejection.
				rejected = true;
				this.OnKeyRejected();
			}
		}
	}
}
