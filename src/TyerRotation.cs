using UnityEngine;

// A traffic car's tyre component; BuutonFunctionHandler only finds it and destroys it when the
// hero takes the car.
public class TyerRotation : MonoBehaviour
{
}
