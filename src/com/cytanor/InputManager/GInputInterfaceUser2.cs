using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser2
  //
  public class GInputInterfaceUser2 : GInputInterfaceBase, GInputInterface
  {
  }
}
