/*
 * Overrides the more-apps display with an empty body, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameBanner : AdManager {
    public override void MoreAppShow(){
    }
}
