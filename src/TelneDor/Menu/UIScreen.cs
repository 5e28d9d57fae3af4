/*
 * Screen component that UIControl shows and hides; it adds no behaviour.
 */
using UnityEngine;

namespace TelneDor.Menu
{
    public class UIScreen : MonoBehaviour
    {
    }
}
