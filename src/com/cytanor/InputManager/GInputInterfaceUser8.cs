using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser8
  //
  public class GInputInterfaceUser8 : GInputInterfaceBase, GInputInterface
  {
  }
}
