using UnityEngine;

/**
 * Clase que hereda de ScriptFocEnemic
 * Es un proyectil que no tiene rigidbody y nunca cambia de dirección
 * tendrá una dirección aleatoria ya que lo colocan en el angulo determinado
 **/

public class ScriptFocEnemicNoVelocity : ScriptFocEnemic {

    // Sobrescribimos esta método para no darle velocidad en cualquier dirección
    // ya que la dirección ya la posee por su script ScriptEnemicClusterBoss
   public override void Start()
   {
        // Left empty so that no velocity toward the player is set; the spawner gives the
        // direction.
        return;
   }

}
