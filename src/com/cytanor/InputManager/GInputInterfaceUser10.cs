using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser10
  //
  public class GInputInterfaceUser10 : GInputInterfaceBase, GInputInterface
  {
  }
}
