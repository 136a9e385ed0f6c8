using AntiCheatTools.CheatDetection;
using System;
using System.Globalization;
using UnityEngine;

namespace AntiCheatTools.ProtectedTypes
{
    /// <summary>
    /// Secure unsigned long. Encrypts value with a 64-bit key and decrypts each time
    /// its value is being requested. Advantage is that when unsigned long is located in RAM, the
    /// attacker will have no clue what is the actual value.
    /// </summary>
    [Serializable]
    public partial struct ulongProtected : IComparable, IFormattable, IComparable<ulongProtected>, IEquatable<ulongProtected>
    {
        #region Variables
        /// <summary>
        /// The static constructor overwrites these entries with random ones while
        /// sOverrideKeysAutomatically is true. Keys therefore differ on every run, and values
        /// encoded in one run cannot be decoded with the next run's keys.
        /// </summary>
        private static readonly ulong[] KEYS = new ulong[] { 3962903808320610135UL, 12073835252923900016UL, 13255480485744300002UL, 15445527930682401678UL, 9913066677365670131UL, 15275879204902500066UL, 16040148028328500095UL, 4324653587977772267UL, 15243923583053500648UL, 17535210072994700221UL };
        /// <summary>
        /// Shared counter that starts constructed values on different keys.
        /// </summary>
        private static int sIndex = 0;

        private static bool sOverrideKeysAutomatically = true; /// <summary>
                                                               /// Allow the keys to be updated at runtime by setting this variable to TRUE.
                                                               /// If set to TRUE before initializing the keys then keys will be updated and
                                                               /// they will be unique across all users.
                                                               /// </summary>

        private static bool sAllowRuntimeKeysUpdate = false;
        /// <summary>
        /// Filled only when runtime key updates are allowed. It keeps the keys this value was
        /// encoded with, so a later UpdateKeys leaves the value readable.
        /// </summary>
        private ulong[] mKeys;
        private int mIndex;
        private bool mInitialized; // set once encrypted in this run; the keys and index are not saved, so until then mFake is read
        [SerializeField]
        private ulong mValue;
        [SerializeField]
        private ulong mFake;
        #endregion

        #region Initialization

        static ulongProtected()
        {
            if (sOverrideKeysAutomatically)
                PrivateUpdateKeys();
        }

        private ulongProtected(ulong value)
        {
            if (sAllowRuntimeKeysUpdate)
            {
                mKeys = new ulong[KEYS.Length];
                KEYS.CopyTo(mKeys, 0);
            }
            else
                mKeys = null;
            // The counter advances before the modulo: the first value gets index 1, and the tenth
            // wraps to 0 with ten keys.
            mIndex = ++sIndex % (sAllowRuntimeKeysUpdate ? mKeys.Length : KEYS.Length);
            mInitialized = true;
            mFake = value;
            // mFake holds the plain value and mValue the encoded one. CheckFakeChange later
            // requires mFake == mValue ^ key.
            mValue = value ^ (sAllowRuntimeKeysUpdate ? mKeys[mIndex] : KEYS[mIndex]);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Updates the keys with new values to save it against automated attacks.
        /// Keys will be updated only if 'sAllowRuntimeKeysUpdate' is set to True.
        /// </summary>
        public static void UpdateKeys()
        {
            // Without runtime updates every instance decodes with the shared KEYS, so replacing
            // them would make stored values undecodable. The call only logs a warning.
            if (!sAllowRuntimeKeysUpdate)
            {
                Debug.LogWarning("Runtime keys modification is disabled! Enable it within the script of " + typeof(ulongProtected));
                return;

            }
            PrivateUpdateKeys();
        }

        /// <summary>
        /// Updates the keys. It skips evaulation of 'sAllowRuntimeKeysUpdates' flag.
        /// </summary>
        private static void PrivateUpdateKeys()
        {
            // Each key gets a 128-byte slot of random data, but only the first 8 bytes of the slot
            // are read. For example, key 2 comes from bytes 256 to 263.
            byte[] randomValue = new byte[128 * KEYS.Length];
            using (System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider())
                random.GetBytes(randomValue);

            for (int i = 0; i < KEYS.Length; i++)
                KEYS[i] = BitConverter.ToUInt64(randomValue, i * 128);
        }
        private ulong[] Keys => sAllowRuntimeKeysUpdate ? mKeys : KEYS;

        /// <summary>
        /// When fake changes, then memory modification is detected
        /// </summary>
        /// <param name="key"></param>
        private void CheckFakeChange(ulong key)
        {
            // mFake and mValue must change together, or this equality breaks. It is reported only
            // while CheatDetector has memory detection switched on.
            if (mFake != (mValue ^ key))
            {
                if (CheatDetector.IsDetectingMemoryModification)
                    CheatDetector.DetectMemoryModification(GetType());
            }
        }
        #endregion

        #region Private Methods for getting/setting

        /// <summary>
        /// Returns the current key for the value
        /// </summary>
        /// <returns>Current key</returns>
        private ulong GetKey(bool onSet = false)
        {
            // Only a set advances the index, wrapping at the key count (9 becomes 0 with ten
            // keys). Reads keep using the key chosen by the last set.
            if (onSet)
                mIndex = (mIndex + 1) % Keys.Length;
            return Keys[mIndex];
        }

        /// <summary>
        /// Gets or sets the value as revealed one. Just for ease of use within this file
        /// when performing operations with values. Do not use within the code outside
        /// of this script because it's not secure, instead use Value attribute
        /// </summary>
        /// <returns>Revealed value</returns>
        private ulong Unprotected
        {
            get
            {
                // A deserialized or default instance has no encoding from this run, so the plain
                // mFake is encoded first. A default instance reads as 0.
                if (!mInitialized)
                    Unprotected = mFake;
                CheckFakeChange(GetKey());
                return mValue ^ GetKey();
            }
            set
            {
                mInitialized = true;
                mFake = value;
                mValue = value ^ GetKey(true);
            }
        }

        /// <summary>
        /// Sets or gets the secured value. When setting the value it keeps it safe
        /// by converting it to secured format and storing it. When getting it - it
        /// converts the value back to revealed format and returns it. In such way cheating
        /// engines won't be able to reveal the true variable by scanning the memory
        /// </summary>
        /// <returns></returns>
        public ulong Value
        {
            get
            {
                return Unprotected;
            }
            set
            {
                mInitialized = true;
                // Unlike the Unprotected setter, which moves to the next key, this always encodes
                // with the first key.
                mIndex = 0;
                mFake = value;
                mValue = value ^ Keys[0];
            }
        }
        #endregion

        #region Operators

        public int CompareTo(ulongProtected obj)
        {
            if (Unprotected > obj.Unprotected)
                return 1;
            else if (Unprotected < obj.Unprotected)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            // A null or any other type throws instead of comparing.
            if (obj is ulongProtected)
                return CompareTo((ulongProtected)obj);
            throw new ArgumentException("obj is not an ulongProtected");
        }

        /// <summary>
        /// Equality and hashing use the decoded value, so instances with different keys or indices
        /// match when their values do.
        /// </summary>
        public bool Equals(ulongProtected obj)
        {
            return Unprotected == obj.Unprotected;
        }

        public override bool Equals(object obj)
        {
            if (obj is ulongProtected)
                return Unprotected == ((ulongProtected)obj).Unprotected;
            return false;
        }

        public override int GetHashCode()
        {
            return Unprotected.GetHashCode();
        }

        public static ulongProtected Parse(string s)
        {
            // ulong.Parse throws on null, malformed or out-of-range text, and no instance is
            // created then.
            return new ulongProtected(ulong.Parse(s));
        }

        public static ulongProtected Parse(string s, IFormatProvider provider)
        {
            return new ulongProtected(ulong.Parse(s, provider));
        }

        public static ulongProtected Parse(string s, NumberStyles style)
        {
            return new ulongProtected(ulong.Parse(s, style));
        }

        public static ulongProtected Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            return new ulongProtected(ulong.Parse(s, style, provider));
        }

        public override string ToString()
        {
            return Unprotected.ToString();
        }

        public string ToString(IFormatProvider provider)
        {
            return Unprotected.ToString(provider);
        }

        public string ToString(string format)
        {
            return Unprotected.ToString(format);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return Unprotected.ToString(format, provider);
        }
        public static implicit operator ulongProtected(ulong obj)
        {
            return new ulongProtected(obj);
        }

        public static implicit operator ulong(ulongProtected obj)
        {
            return obj.Unprotected;
        }

        /// <summary>
        /// obj is a copy; the compiler stores the returned copy back into the variable. The value
        /// wraps from ulong.MaxValue to 0 unless built with overflow checking.
        /// </summary>
        public static ulongProtected operator ++(ulongProtected obj)
        {
            obj.Unprotected++;
            return obj;
        }
        public static ulongProtected operator --(ulongProtected obj)
        {
            obj.Unprotected--;
            return obj;
        }
        public static ulongProtected operator !(ulongProtected obj)
        {
            // For unsigned values this equals the bitwise complement, e.g. 0 becomes
            // ulong.MaxValue. The result is encoded with the next key.
            obj.Unprotected = ulong.MaxValue - obj.Unprotected;
            return obj;
        }
        #endregion
    }
}
