/*
 * Data holder: an int array plus a status, which is -1 until set.
 */
using UnityEngine;

public class AldeniaRecharge {
    public int[] data;
    public int status = -1;
    public AldeniaRecharge() {
    }
}
