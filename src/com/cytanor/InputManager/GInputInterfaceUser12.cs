using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser12
  //
  public class GInputInterfaceUser12 : GInputInterfaceBase, GInputInterface
  {
  }
}
