/*
 * Holds fixed notification texts as static strings: a pool of general reminders plus two single
 * messages.
 */
using UnityEngine;

public class PushMessages {
    public static string[] GeneralMessages = { "Did you discover the new races on Go-Karts? Conquer them all to be the numero uno champion!",
        "Your buddies are outscoring you! Hop on Go-Karts and Start racing today!",
        "Hey , did you race away on Go-Karts today?!",
        "Hey, the heart-thumping races awaits you!",
        "Hey , The electrifying world of Go-Karts awaits you!",
        "The Go-Karts are waiting for you to roar on! Hop on Go-Karts today and be the ultimate racer!"};

    /// <summary>
    /// Begins with a verb and no subject, so it reads as a sentence only once text is put in front
    /// of it.
    /// </summary>
    public static string PushMessage = "awaits you to regain the glory! Drive your Go-Kart today to conquer this demanding track!";

    public static string NoCarrierMessage = "Test your racing skills on the challenging Career mode! Do you have what it takes to finish this race!";
}
