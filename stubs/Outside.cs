// Plain stand-ins for the outside pieces the scripts call (not the real packages): the script runtime's
// Array, the ad service, sharing, the waypoint mover and the vehicle-physics pause component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityScript.Lang
{
    /// <summary>The script runtime's growable list.</summary>
    public class Array
    {
        readonly List<object> items = new List<object>();
        public void Add(object item) => items.Add(item);
        public void Clear() => items.Clear();
        public object this[int index] => items[index];
        public int length => items.Count;
    }
}

namespace EVP
{
    public class RigidbodyPause : MonoBehaviour { }
}

/// <summary>Ad service: shows nothing, counts and prints each request.</summary>
public class ShowAds : MonoBehaviour
{
    public int interstitials;

    public void ShowInterstitial()
    {
        interstitials++;
        print("ad: interstitial " + interstitials);
    }
}

/// <summary>Sharing: keeps and prints the last share.</summary>
public static class SocialNetworks
{
    public static string shared;

    public static void ShareURL(string title, string url)
    {
        shared = title + " " + url;
        Console.WriteLine("share: " + shared);
    }
}

/// <summary>Waypoint mover: the scripts only enable it.</summary>
public class hoMove : MonoBehaviour { }
