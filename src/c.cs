/// <summary>
/// The number of enemies in the wave that is running. control_enemy.start sets it, and its share
/// still to come picks the wave's phase and the enemies' fire range.
/// </summary>
public class c {
	public static int cont;
}
