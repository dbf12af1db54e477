using UnityEngine;
using System.Collections;


/* 
 * Clase que hereda de Monobehaviour
 * 
 * Esta clase se encargará de instanciar objetos como
 * Asteroides, powerups y enemigos.
 * Trabaja conjuntamente con el controlador para gestionar
 * el Spawn de los enemigos.
 * 
 * Contiene un método con llamadas a otros métodos y CoRoutines
 * para hacer random de las instancias. Una de las principales de tener el
 * random mediante esta forma es lograr que el juego no sea predictivo y
 * que no siempre sea igual de fácil.
 * 
*/
public class ScriptSpawn : MonoBehaviour {


    // Variable booleana que confirma si se encuentra un Spawn activo o es que estamos en un momento en el que
    // los Spawn están desactivados, esto se suele dar durante la llegada de los Boss
    private bool isSpawning;

    // Variable prefab que hace referencia al enemigo de tipo 1
    public GameObject enemy;
    // Variable prefab que contiene el listado de las posibles naves enemigas
    public GameObject[] enemyShip;
    // Variable prefab que contiene el listado de los posibles powerups que pueden aparecer 
    public GameObject[] powerUps;
    // Variable prefab que hace referencia al enemigo de que es una mina, actualmente estas tienen colision con otras naves
    // y pueden hacerles daño, para que no sea molesto lo ideal sería destruirlas en caso de impactar con una de ellas
    public GameObject[] mines;
    // Variable prefab que contiene al listado de los posibles bosses, habrá diferentes tipos de estos, sin embargo para evitar una llamada
    // constante a esta variable se añaden todos a esta y luego se gestiona el spawn cuando llega el correspondiente
    public GameObject[] bosses;
    // Referencia al controlador del juego, que informa del nivel actual
    public ControladorJoc cj;

    // Delay entre la creación de los asteroides que no contienen enemigos y la llamada del método que crea los enemigos
    public float spawnTime = 3f;

    // Múltiples delays para generar un mayor random en la llegada de los enemigos
    public float minRandom = 0.5f;
    public float maxRandom = 3.5f;


    void Start()
    {
        isSpawning = true;
        cj = GameObject.Find("Controlador").GetComponent<ControladorJoc>();
        // Spawning starts 5 seconds after the scene loads.
        Invoke("StartingFunction", 5f);
    }

    /* 
     * Este método determinará cuando empezarán a salir los enemigos.
     * 
     * El primer método consiste en un bucle constante de creación de rocas por el espacio 
     * parará cuando decidamos cambiar el valor de isSpawning
     * 
     * El segundo método es la llamada al método que crea enemigos aleatoriamente 
     * en momentos ineditos con el fin de conseguir un mayor random y aleaatoriedad del juego. 
     * 
     * El tercer método es parecido al segundo pero para los enemigos tipo minas, pero suelen salir 
     * mucho más tarde que los otros tipos de enemigos, así como también su random con los otros tipos de naves se ha
     * realizado de forma independiente.
    */

    private void StartingFunction()
    {
        // Rocks repeat every spawnTime seconds while the two other spawners reschedule themselves
        // by Invoke.
        InvokeRepeating("addEnemy", 0f, spawnTime);
        Invoke("addEnemyShip", Random.Range(minRandom, maxRandom));
        Invoke("addEnemyMine", Random.Range(5f, 14f));
    }

    // Método que crea el asteroide que se desplazará por el espacio sin proyectiles ni ningún otro efecto de colisión con el jugador
    // El asteroide se desplazará hacia la izquierda y siempre se creará fuera de su límite derecho
    private void addEnemy()
    {
        // The repeating rock timer keeps running during a boss; this flag only skips spawning.
        if (isSpawning)
        {
            Renderer rend = GetComponent<Renderer>();
            GameObject instance;
            // Spawn heights cover this object's renderer height, centred on its position.
            float minimY = transform.position.y - rend.bounds.size.y / 2;
            float maximY = transform.position.y + rend.bounds.size.y / 2;
            Vector2 randomspawn = new Vector2(transform.position.x, Random.Range(minimY, maximY));
            instance = Instantiate(enemy, randomspawn, Quaternion.identity);
            // Rock size is scaled by a factor from 0.4 to 1.7.
            instance.transform.localScale = new Vector3(1, 1, 1) * Random.Range(0.4f, 1.7f);
        }

    }

    // Método que crea los enemigos diferenciados por niveles.
    // El juego tiene 5 niveles de dificultad que se van incrementando cuando el jugador
    // va derrotando a los bosses
    private void addEnemyShip()
    {
        if (isSpawning)
        {
            Renderer rend = GetComponent<Renderer>();
            float minimY = transform.position.y - rend.bounds.size.y / 2;
            float maximY = transform.position.y + rend.bounds.size.y / 2;
            int random = 0;

            Vector2 randomspawn = new Vector2(transform.position.x, Random.Range(minimY, maximY));

            switch (cj.GetLevel())
            {
                // Level 0 only ever spawns the first enemyShip entry.
                case 0:
                    random = 0;
                    break;
                case 1:
                    // Each level opens one more entry: with 6 ships, level 1 draws from indices 0
                    // and 1, level 4 from 0 to 4, and level 5 or above from all 6.
                    random = Random.Range(0, enemyShip.Length - 4);
                    break;
                case 2:
                    random = Random.Range(0, enemyShip.Length - 3);
                    break;
                case 3:
                    random = Random.Range(0, enemyShip.Length - 2);
                    break;
                case 4:
                    random = Random.Range(0, enemyShip.Length - 1);
                    break;
                default:
                    random = Random.Range(0, enemyShip.Length);
                    break;
            }
            Instantiate(enemyShip[random], randomspawn, Quaternion.identity);
            if (cj.GetLevel() > 3)
            {
                // Above level 3 there are level/2 extra rolls; each succeeds only when
                // Random.Range(level capped at 11, 12) returns 11.
                for (int i = 0; i < cj.GetLevel() / 2; i++)
                {
                    int randomstart = cj.GetLevel();
                    if(randomstart > 11)
                    {
                        randomstart = 11;
                    }
                    int randomextra = Random.Range(randomstart, 12);
                    if(randomextra == 11)
                    {
                        // Extra ships are delayed by the coroutine so they do not appear on the
                        // same frame.
                        StartCoroutine(addEnemyCoroutine(new Vector2(transform.position.x, Random.Range(minimY, maximY)), Random.Range(0, enemyShip.Length)));

                    }
                }
            }
        }

        // Rescheduling happens even while isSpawning is false, so the loop goes on through a boss
        // fight.
        if (cj.GetLevel() > 5)
        {
            // Above level 5 the gap between ships falls from 2 to 7 seconds down to minRandom to
            // maxRandom seconds.
            Invoke("addEnemyShip", Random.Range(minRandom, maxRandom));
        }
        else
        {
            Invoke("addEnemyShip", Random.Range(2f, 7f));
        }
    }


    // Método auxiliar para generar segundos en momentos random del juego, en ocasiones 
    // aparecen muchos enemigos a la vez para que el desarrollo del juego no sea tan predictivo
    IEnumerator addEnemyCoroutine(Vector2 spawnPoint, int enemy)
    {
        float wait = Random.Range(0.3f, 1.7f);
        yield return new WaitForSeconds(wait);
        Instantiate(enemyShip[enemy], spawnPoint, Quaternion.identity);
    }


    // Método que genera minas que primero hacer daño si colisionan pero explotarán después de un tiempo
    private void addEnemyMine()
    {
        // GetLevel() >= 0 holds for any level that is not negative.
        if (isSpawning && cj.GetLevel() >= 0)
        {
            Renderer rend = GetComponent<Renderer>();
            float minimY = transform.position.y - rend.bounds.size.y / 2;
            float maximY = transform.position.y + rend.bounds.size.y / 2;
            Vector2 randomspawn = new Vector2(transform.position.x, Random.Range(minimY, maximY));
            // Each call has a 1 in 2 chance of placing a mine.
            int randomactivation = Random.Range(0, 2);
            int randomindex = Random.Range(0, mines.Length);
            // Below level 3 only the first mine type is used.
            if(cj.GetLevel() < 3)
            {
                randomindex = 0;
            }
            if(randomactivation == 1) {
                Instantiate(mines[randomindex], randomspawn, Quaternion.identity);
            }

        }
        // Rescheduled whether or not a mine was placed or spawning is paused.
        Invoke("addEnemyMine", Random.Range(5f, 12f));
    }

    // Método que genera un powerup aleatorio
    public void SpawnPowerup()
    {
        int random = Random.Range(0, powerUps.Length);
        Renderer rend = GetComponent<Renderer>();
        float minimY = transform.position.y - rend.bounds.size.y / 2;
        float maximY = transform.position.y + rend.bounds.size.y / 2;
        // Power-ups appear at a fixed x = 9, not at the spawner's own x.
        Vector2 randomspawn = new Vector2(9, Random.Range(minimY, maximY));
        Instantiate(powerUps[random], randomspawn, Quaternion.identity);
    }
    // Método que detiene el Spawn y genera un boss aleatorio
    public void SpawnBoss()
    {
        // Spawning is paused before the boss appears; EndedBoss must be called to resume it.
        isSpawning = false;
        InstantiateBoss();
    }
    // Método que llama al método de instanciación del Boss
    private void InstantiateBoss()
    {
        int random = Random.Range(0, bosses.Length);
        // The boss always appears at (15, 0), off the right side.
        Vector2 bossSpawn = new Vector2(15, 0);

        Instantiate(bosses[random], bossSpawn, Quaternion.identity);
    }
    // Método que detecta cuando un Boss ha muerto y vuelve a activar el isSpawning para que los enemigos vuelvan a aparecer
    public void EndedBoss()
    {
        isSpawning = true;
    }
}
