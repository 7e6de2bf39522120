// Stand-in for the BlurEffect image effect of Unity's standard assets: it renders, so here it is only a
// component that can be turned on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
