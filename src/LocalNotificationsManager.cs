/*
 * An empty component: it does nothing beyond being attached to a GameObject.
 */
using UnityEngine;

public class LocalNotificationsManager : MonoBehaviour {
}
