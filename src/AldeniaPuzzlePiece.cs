/// <summary>
/// Data holder pairing a status with an int data value, both -1 until set.
/// </summary>
public class AldeniaPuzzlePiece {
    public int status = -1;
    public int data = -1;
    public AldeniaPuzzlePiece() {
    }
}
