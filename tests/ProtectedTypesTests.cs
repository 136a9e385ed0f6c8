/*
 * Checks that ulongProtected and ushortProtected act as the plain number they hold for
 * conversions, ++ and --, the ! operator, formatting, parsing, hashing, equality and ordering.
 * Tamper plays a memory editor by writing the private mFake copy through reflection. The detection
 * test shows that a read of a tampered value logs a warning yet returns the true value, while a
 * read of an untouched value logs nothing, and so does any read once detection is off.
 * CheatDetector.IsDetectingMemoryModification is static, so the test that turns it off restores it
 * in a finally block.
 */
using System;
using System.Globalization;
using System.Reflection;
using AntiCheatTools.CheatDetection;
using AntiCheatTools.ProtectedTypes;
using Xunit;

public class ProtectedTypesTests
{
    /// <summary>Changes the plain copy of a protected number, as a memory editor would.</summary>
    static T Tamper<T>(T number, object fake)
    {
        object boxed = number;
        typeof(T).GetField("mFake", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boxed, fake);
        return (T)boxed;
    }

    [Fact]
    public void UlongProtectedHoldsItsNumber()
    {
        ulongProtected number = 41;
        number++;
        Assert.Equal(42UL, (ulong)number);
        number--;
        // ! acts as a bitwise complement here: ~41 is ulong.MaxValue - 41, and for ushort it is
        // 65535 - 41 = 65494.
        Assert.Equal(ulong.MaxValue - 41, (ulong)!number);
        Assert.Equal("41", number.ToString());
        Assert.Equal("41", number.ToString(CultureInfo.InvariantCulture));
        // Format strings pass through to the number, so "X" prints 41 as hexadecimal 29.
        Assert.Equal("29", number.ToString("X"));
        Assert.Equal("41.0", number.ToString("F1", CultureInfo.InvariantCulture));
        Assert.Equal(7UL, (ulong)ulongProtected.Parse("7"));
        Assert.Equal(7UL, (ulong)ulongProtected.Parse("7", CultureInfo.InvariantCulture));
        Assert.Equal(255UL, (ulong)ulongProtected.Parse("ff", NumberStyles.HexNumber));
        // "1,000" parses only because AllowThousands is given and the invariant culture uses a
        // comma as its group separator.
        Assert.Equal(1000UL, (ulong)ulongProtected.Parse("1,000", NumberStyles.AllowThousands, CultureInfo.InvariantCulture));
        Assert.Equal(41UL.GetHashCode(), number.GetHashCode());

        Assert.Equal(41UL, number.Value);
        ulongProtected copy = 0;
        copy.Value = number.Value;
        Assert.Equal(41UL, (ulong)copy);
    }

    [Fact]
    public void UshortProtectedHoldsItsNumber()
    {
        ushortProtected number = 41;
        number++;
        Assert.Equal((ushort)42, (ushort)number);
        number--;
        Assert.Equal(ushort.MaxValue - 41, (ushort)!number);
        Assert.Equal("29", number.ToString("X"));
        Assert.Equal((ushort)255, (ushort)ushortProtected.Parse("ff", NumberStyles.HexNumber));
        Assert.Equal(((ushort)41).GetHashCode(), number.GetHashCode());

        Assert.Equal((ushort)41, number.Value);
        ushortProtected copy = 0;
        copy.Value = number.Value;
        Assert.Equal((ushort)41, (ushort)copy);
    }

    [Fact]
    public void EqualValuesAreEqualAndCompareByValue()
    {
        ulongProtected longA = 3, longB = 3;
        ushortProtected shortA = 3, shortB = 3;
        Assert.True(longA.Equals(longB));
        Assert.True(longA.Equals((object)longB));
        Assert.True(shortA.Equals(shortB));
        Assert.True(shortA.Equals((object)shortB));
        // A protected number equals only another protected number, never a boxed plain ulong of
        // the same value, and CompareTo(object) with a plain number throws ArgumentException
        // instead.
        Assert.False(longA.Equals((object)3UL));
        for (ushort i = 0; i < 20; i++)
        {
            // The loop pins CompareTo to exactly -1, 0 and 1 rather than to any negative or
            // positive number.
            Assert.Equal(-1, ((ulongProtected)i).CompareTo((ulongProtected)(i + 1UL)));
            Assert.Equal(1, ((ushortProtected)(ushort)(i + 1)).CompareTo((object)(ushortProtected)i));
            Assert.Equal(0, ((ulongProtected)i).CompareTo((object)(ulongProtected)i));
        }
        Assert.Throws<ArgumentException>(() => longA.CompareTo((object)3UL));
        Assert.Throws<ArgumentException>(() => shortA.CompareTo((object)(ushort)3));
    }

    [Fact]
    public void ChangedPlainCopyIsReportedWhileDetecting()
    {
        // Each number holds 42 but has 9999 written to its plain copy, so the two disagree.
        ulongProtected longNumber = Tamper<ulongProtected>(42UL, 9999UL);
        ushortProtected shortNumber = Tamper<ushortProtected>((ushort)42, (ushort)9999);
        ulong longRead = 0;
        ushort shortRead = 0;

        string log = Log.Of(() => longRead = longNumber);
        Assert.Contains("Memory modification detected on a value of " + typeof(ulongProtected), log);
        // The read logs the warning with the type name yet gives back 42, not the 9999 written by
        // Tamper.
        Assert.Equal(42UL, longRead);
        Assert.Contains(typeof(ushortProtected).ToString(), Log.Of(() => shortRead = shortNumber));
        Assert.Equal((ushort)42, shortRead);
        // A value converted straight from 42 was never edited, so reading it logs nothing.
        Assert.Equal("", Log.Of(() => longRead = (ulongProtected)42UL));
        // A number never set, or loaded with a plain copy saved in an earlier run, reads as its plain copy.
        Assert.Equal("", Log.Of(() => longRead = default(ulongProtected)));
        Assert.Equal(0UL, longRead);
        Assert.Equal("", Log.Of(() => shortRead = Tamper(default(ushortProtected), (ushort)42)));
        Assert.Equal((ushort)42, shortRead);

        // With detection off, the same tampered values read without any log.
        CheatDetector.IsDetectingMemoryModification = false;
        try
        {
            Assert.Equal("", Log.Of(() => longRead = longNumber));
            Assert.Equal("", Log.Of(() => shortRead = shortNumber));
        }
        finally
        {
            // Restored in finally so that a failed assert does not leave detection off for the
            // tests that run after this one.
            CheatDetector.IsDetectingMemoryModification = true;
        }
    }

    [Fact]
    public void UpdateKeysWarnsThatRuntimeKeysAreDisabled()
    {
        // UpdateKeys logs a warning naming its type, here for both protected types.
        Assert.Contains("Runtime keys modification is disabled! Enable it within the script of " + typeof(ulongProtected), Log.Of(ulongProtected.UpdateKeys));
        Assert.Contains("Runtime keys modification is disabled! Enable it within the script of " + typeof(ushortProtected), Log.Of(ushortProtected.UpdateKeys));
    }
}
