using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser6
  //
  public class GInputInterfaceUser6 : GInputInterfaceBase, GInputInterface
  {
  }
}
