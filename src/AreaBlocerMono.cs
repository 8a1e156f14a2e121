/*
 * Marks a block view as area-type and adds nothing to BlocerMono.
 */
using UnityEngine;

public class AreaBlocerMono : BlocerMono
{

}
